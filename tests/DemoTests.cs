// The objective-indicator demo, scene switching by index, the plug-in example.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DemoTests : Play
{
	[Fact]
	public void ManagerGeneratesRemovesShowsHidesAndAnimatesIndicators()
	{
		Start("ObjectiveIndicators");
		Run("tap Manager Generate", "tap Manager Generate", "tap Manager Remove");
		// Collects every scene root that carries an ObjectiveIndicator. Two Generate taps and one
		// Remove must leave exactly one, and it shows the "onScreen" sprite.
		List<ObjectiveIndicator> markers = Engine.Roots().ConvertAll(go => go.GetComponent<ObjectiveIndicator>()).FindAll(m => m != null);
		Assert.Single(markers);
		Assert.Equal("onScreen", markers[0].onScreenSprite.name);
		Run("tap Manager HideAll");
		Assert.False(markers[0].isActive);
		// Animating makes the scale grow above 1 within 0.3 s. Stopping puts it back to exactly 1,
		// not to wherever the pulse was.
		Run("tap Manager ShowAll", "tap Manager StartAnimateAll", "wait 0.3");
		Assert.True(markers[0].isActive && markers[0].scale > 1);
		Run("tap Manager StopAnimateAll");
		Assert.Equal(1f, markers[0].scale);
	}

	[Fact]
	public void HubLoadsScenesByIndexAndBackLoadsIndexZero()
	{
		Start("HUB");
		// Scene index 6 is PluginExample. Going back loads index zero, Splash, which hands on to
		// HUB within 0.1 s.
		Run("tap HUB LoadScene 6");
		Assert.Equal("PluginExample", Engine.sceneName);
		Run("tap UI_Back LoadHUB");
		Assert.Equal("Splash", Engine.sceneName);
		Run("wait 0.1");
		Assert.Equal("HUB", Engine.sceneName);
	}

	[Fact]
	public void ExampleButtonsReachTheAdBillingAndSignInStandIns()
	{
		Start("PluginExample");
		// Clicks each on-screen button by its label. Every expected log line must then appear, and
		// a purchase must never report success.
		foreach (string label in new[] { "Show Exit Ad", "Show Rewarded Ad", "Purchase Item", "Login Game Center", "Show Leaderboard", "Log Event", "Show Ad", "Hide Banner" })
			Run("gui " + label);
		string[] expected = { "Ad: exit ad", "Rewarded Video Ad Shown...", "Purchase Cancelled with SKU::com.example.game.removeads",
			"SIgned in FAIL", "Leaderboard YOUR_LEADERBOARD_ID: needs a sign-in", "Screen: MainMenu", "Ad: interstitial 2", "Hiding Banner." };
		foreach (string line in expected) Assert.Contains(line, Output);
		Assert.DoesNotContain("Purchase Success", Output);
	}
}
