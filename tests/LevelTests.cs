// The gameplay scene's spawn and HUD, from the README start going on to the level.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starts the gameplay scene on a level, as the menu's LevelSelected or a named start does.</summary>
public abstract class LevelPlay : Play
{
	/// <summary>
	/// The prefix of the spawned level's root, set by StartLevel. Before that it is null, and null
	/// + path in C# gives the path unchanged.
	/// </summary>
	protected string level;
	/// <summary>
	/// For example, after StartLevel(3), L("Ninja") is "Level3(Clone)/Ninja".
	/// </summary>
	protected string L(string path) { return level + path; }
	protected static GameConstants.GameState State { get { return GameConstants.currentGameState; } }
	/// <summary>
	/// Checks the HUD panel named after the enum value, e.g. LevelPaused becomes
	/// "HUD/Panels/LevelPaused".
	/// </summary>
	protected static bool Panel(HUD.GP_Menus menu) { return Active("HUD/Panels/" + menu); }

	/// <summary>
	/// A challenge puts its index into currentDungeonLevel and sets currentLevel to 0. A normal
	/// level does the reverse. For example, StartLevel(1, true) gives currentLevel 0, dungeon level
	/// 1 and the prefix "Challenge0(Clone)/", because the challenge root keeps one name whatever
	/// the index. savedPrefs ("key=value") go to Start.
	/// </summary>
	protected void StartLevel(int index, bool challenge = false, params string[] savedPrefs)
	{
		GameConstants.currentLevel = challenge ? 0 : index;
		GameConstants.isDungeonModeActivated = challenge;
		GameConstants.currentDungeonLevel = challenge ? index : 0;
		level = (challenge ? "Challenge0" : "Level" + index) + "(Clone)/";
		Start(GameConstants.GAMEPLAY_SCREEN, savedPrefs);
	}

	/// <summary>
	/// Tapping HideLevelObjective takes the level from the LevelObjective state into GamePlay.
	/// Tests that only need play call this instead of StartLevel.
	/// </summary>
	protected void PlayLevel(int index, bool challenge = false, params string[] savedPrefs)
	{
		StartLevel(index, challenge, savedPrefs);
		Run("tap HUD HideLevelObjective");
	}

	/// <summary>
	/// Looked up again on each use, so it still finds the hero after a restart or level change.
	/// </summary>
	protected HeroCtrl Hero { get { return Get<HeroCtrl>(L("Ninja")); } }
}

public class LevelTests : LevelPlay
{
	[Fact]
	public void LevelLoaderSpawnsTheLevelOrTheChallengeLevel()
	{
		StartLevel(3);
		Assert.NotNull(Get(L("Ninja")));
		Assert.Null(GameObject.Find("Challenge0(Clone)"));
		StartLevel(0, true);
		Assert.NotNull(GameObject.Find("Challenge0(Clone)"));
		Assert.Null(GameObject.Find("Level0(Clone)"));
	}

	[Fact]
	public void LevelStartShowsTheObjectiveAndTheMapThenPlayStarts()
	{
		// The counter is set to 4 beforehand so the assert can show that starting a level resets
		// it to 0.
		GameConstants.EnemyDiedCounter = 4;
		StartLevel(2);
		Assert.True(Panel(HUD.GP_Menus.LevelObjective) && Active("MapEnvironment"));
		Assert.Equal(GameConstants.objectiveTexts[2], Get<Text>("HUD/Panels/LevelObjective/Objective").text);
		Assert.Equal(GameConstants.GameState.LevelObjective, State);
		Assert.Equal(0, GameConstants.EnemyDiedCounter);
		// After 5 s the map view closes on its own. The objective panel stays until it is tapped
		// away.
		Run("wait 5");
		Assert.False(Active("MapEnvironment") || Active("MapCamera"));
		Run("tap HUD HideLevelObjective");
		Assert.Equal(GameConstants.GameState.GamePlay, State);
		Assert.False(Panel(HUD.GP_Menus.LevelObjective));

		// A challenge start shows the dungeon text for its index instead of the level objective.
		StartLevel(1, true);
		Assert.Equal(GameConstants.dungeonTxts[1], Get<Text>("HUD/Panels/LevelObjective/Objective").text);
	}

	[Fact]
	public void EscapeAndPauseStepBetweenPlayPauseAndHome()
	{
		// StartLevel leaves the state at LevelObjective. The first Escape only enters GamePlay,
		// and the second pauses with the dialog music.
		StartLevel(0);
		SoundManager sm = Get<SoundManager>("SoundManager");
		Run("key Escape");
		Assert.Equal(GameConstants.GameState.GamePlay, State);
		Run("key Escape");
		Assert.Equal(GameConstants.GameState.LevelPaused, State);
		Assert.True(Panel(HUD.GP_Menus.LevelPaused));
		Assert.Equal("dialogSwitchMusic", sm.MusicAudioSource.clip.name);
		Run("tap HUD ResumeLevel");
		Assert.False(Panel(HUD.GP_Menus.LevelPaused));
		Assert.Equal("gamePlayMusic", sm.MusicAudioSource.clip.name);
		Run("tap HUD PauseLevel", "key Escape");
		Assert.Equal(GameConstants.GameState.GamePlay, State);

		// After 100 damage and a second's wait, Escape followed by 0.2 s leaves the level for the
		// main menu.
		Run("tap " + L("Ninja") + " GotHit 100", "wait 1", "key Escape", "wait 0.2");
		Assert.Equal("MainMenu", Engine.sceneName);
		Assert.True(Active("MainMenu/MainScreen"));
	}

	[Fact]
	public void LevelCompleteUnlocksRewardsShowsThePanelAndNextLevelLoadsIt()
	{
		// Starting from 999 coins, a reward of 140, 160 or 180 gives 1139, 1159 or 1179. Time runs
		// at half speed until the panel appears 2.1 s later, then returns to 1. Level 1 is
		// unlocked.
		PlayLevel(0, false, "coinsInHand=999");
		Run("touch " + L("Ninja") + " " + L("Ring"));
		Assert.True(Get<MeshRenderer>(L("Ninja/Quiver")).enabled && Active(L("Ninja/Quiver")));
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevel_ep"));
		Assert.Contains(PlayerPrefs.GetInt("coinsInHand"), new[] { 1139, 1159, 1179 });
		Run("wait 2.1");
		Assert.True(Panel(HUD.GP_Menus.LevelCompleted));
		Assert.False(Panel(HUD.GP_Menus.RateUs) || Panel(HUD.GP_Menus.Challenge));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("levelSuccessMusic", Get<SoundManager>("SoundManager").MusicAudioSource.clip.name);
		Run("tap HUD NextLevel", "wait 0.2");
		Assert.Equal(1, GameConstants.currentLevel);
		Assert.NotNull(GameObject.Find("Level1(Clone)"));
		Run("tap HUD LevelSelection", "wait 0.2");
		Assert.Equal("MainMenu", Engine.sceneName);
		Assert.True(Active("MainMenu/SelectionScreen/LevelView") && !Active("MainMenu/MainScreen"));
	}

	[Fact]
	public void EvenLevelsOfferRateUsUntilRatedThenLevelsOneFourSevenOfferTheChallenge()
	{
		// Forcing LevelCompleted on level 4 offers Rate Us rather than the challenge. With the
		// RateUS=1 pref the challenge panel appears instead.
		PlayLevel(4);
		GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
		Run("wait 2.1");
		Assert.True(Panel(HUD.GP_Menus.RateUs) && !Panel(HUD.GP_Menus.Challenge));
		Run("tap HUD RateUs");
		Assert.Contains("Open URL: market://details?id=com.example.ninjagame", Output);

		PlayLevel(4, false, "RateUS=1");
		GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
		Run("wait 2.1");
		Assert.True(Panel(HUD.GP_Menus.Challenge) && !Panel(HUD.GP_Menus.RateUs));
	}

	[Fact]
	public void LevelFailedShowsThePanelAndAVideoRevivesAtHalfHealth()
	{
		// 100 − 60 leaves 40, and a second 60 kills the hero. Watching the video then revives at
		// 50 health and closes the failed panel.
		PlayLevel(0);
		Run("tap " + L("Ninja") + " GotHit 60");
		Assert.Equal(40, Hero.currentHealth);
		Run("tap " + L("Ninja") + " GotHit 60", "wait 4");
		Assert.True(Hero.isDied);
		Assert.True(Panel(HUD.GP_Menus.LevelFaided));
		Assert.Equal("levelFailMusic", Get<SoundManager>("SoundManager").MusicAudioSource.clip.name);
		Run("tap HUD WatchVideoOnLevelFailed", "wait 3");
		Assert.Equal(50, Hero.currentHealth);
		Assert.False(Hero.isDied || Panel(HUD.GP_Menus.LevelFaided));
		Assert.Equal(GameConstants.GameState.GamePlay, State);
	}

	[Fact]
	public void ChallengeIsOfferedAcceptedAndLeftBackToItsLevel()
	{
		// Rejecting only closes the challenge panel. Accepting loads the Challenge0 root with no
		// civilians, and RestartLevel leaves challenge mode for Level1.
		PlayLevel(1);
		GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
		Run("wait 2.1");
		Assert.True(Panel(HUD.GP_Menus.Challenge));
		Run("tap HUD RejectChallenge");
		Assert.False(Panel(HUD.GP_Menus.Challenge));
		Run("tap HUD AcceptChallenge", "wait 0.2");
		Assert.True(GameConstants.isDungeonModeActivated);
		Assert.NotNull(GameObject.Find("Challenge0(Clone)"));
		Assert.Null(GameObject.Find("Civillions"));
		Run("tap HUD RestartLevel", "wait 0.2");
		Assert.False(GameConstants.isDungeonModeActivated);
		Assert.NotNull(GameObject.Find("Level1(Clone)"));

		// Completing a challenge adds 300, 400 or 500 coins, turns challenge mode off and keeps
		// currentLevel at 1.
		int coins = PlayerPrefs.GetInt("coinsInHand");
		Run("tap HUD AcceptChallenge", "wait 0.2");
		GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
		Run("wait 2.1");
		Assert.Contains(PlayerPrefs.GetInt("coinsInHand") - coins, new[] { 300, 400, 500 });
		Assert.False(GameConstants.isDungeonModeActivated || Panel(HUD.GP_Menus.Challenge));
		Assert.Equal(1, GameConstants.currentLevel);
	}

	[Fact]
	public void AmmoIsBoughtByCoinsOrByAVideoAndTooFewCoinsOpenTheLimitedCoinsDialog()
	{
		// Opening the buy dialog pauses the game. Five arrows cost 999 − 199 = 800 coins and raise
		// the arrow cap to 10, and buying closes both panels and resumes play.
		PlayLevel(1, false, "coinsInHand=999");
		Run("tap HUD ShowBuySurrikenArrowConfirmationDialog false");
		Assert.True(Panel(HUD.GP_Menus.BuyArrowSurriken));
		Assert.Equal(GameConstants.GameState.LevelPaused, State);
		Run("tap HUD ShowBuySurrikensArrowsDialog", "tap HUD BuyArrows 5");
		Assert.Equal(10, Hero.maxArrowContains);
		Assert.Equal(199, PlayerPrefs.GetInt("coinsInHand"));
		Assert.False(Panel(HUD.GP_Menus.BuyArrow) || Panel(HUD.GP_Menus.BuyArrowSurriken));
		Assert.Equal(GameConstants.GameState.GamePlay, State);
		// 199 coins cannot pay for 50 shurikens, so the buy-coins dialog opens and the shuriken
		// count stays 0.
		Run("tap HUD BuySurrikens 50");
		Assert.NotNull(GameObject.Find("PELDERIXBuyCoinsDialog(Clone)"));
		Assert.Equal(0, Hero.maxSurrikenContains);
		Run("tap PELDERIXBuyCoinsDialog(Clone) showStore", "tap PELDERIXStore(Clone) WatchVideoToGetSurrikenArrow", "wait 0.1");
		Assert.Equal(10, Hero.maxArrowContains);

		// The video path with the true flag grants 4 to 6 shurikens, then closes the panel and
		// resumes play.
		Run("tap HUD ShowBuySurrikenArrowConfirmationDialog true", "tap HUD WatchVideoToGetSurrikenArrow", "wait 0.1");
		Assert.InRange(Hero.maxSurrikenContains, 4, 6);
		Assert.False(Panel(HUD.GP_Menus.BuyArrowSurriken));
		Assert.Equal(GameConstants.GameState.GamePlay, State);
	}

	[Fact]
	public void SwitchWeaponStepsTheHerosWeaponAndTheHudShowsItsButtonsAndSprites()
	{
		// Each switchWeapon steps on to the next weapon. The first step gives Sword, with Kick
		// shown and no arrow counter. The next shows the arrow counter and hides Kick and Throw.
		// The third brings back weapon0. The Punch sprite follows each step: move0, move2, move4.
		PlayLevel(1);
		Run("tap " + L("Ninja") + " switchWeapon");
		Assert.Equal(HeroCtrl.WeaponState.Sword, Hero.weaponState);
		Assert.True(Active("HUD/Controls/Kick") && !Active("HUD/Controls/ArrowCounter"));
		Assert.Equal("move0", Get<Image>("HUD/Controls/Punch").sprite.name);
		Assert.Equal("weapon1", Get<Image>("HUD/Controls/SelectWeapon").sprite.name);
		Run("tap " + L("Ninja") + " switchWeapon");
		Assert.False(Active("HUD/Controls/Kick") || Active("HUD/Controls/Throw"));
		Assert.True(Active("HUD/Controls/Punch") && Active("HUD/Controls/ArrowCounter"));
		Assert.Equal("move2", Get<Image>("HUD/Controls/Punch").sprite.name);
		Assert.Equal("weapon2", Get<Image>("HUD/Controls/SelectWeapon").sprite.name);
		Run("tap " + L("Ninja") + " switchWeapon");
		Assert.Equal("weapon0", Get<Image>("HUD/Controls/SelectWeapon").sprite.name);
		Assert.Equal("move4", Get<Image>("HUD/Controls/Punch").sprite.name);
		Run("tap HUD HideControls", "tap HUD showWeaponSwitchButton");
		Assert.False(Active("HUD/Controls/SelectWeapon") || Active("HUD/Controls/Kick") || Active("HUD/Controls/Punch"));
		Assert.True(Active("HUD/Controls/WeaponSwitch"));
		Run("tap HUD HideWeaponSwitchButton");
		Assert.False(Active("HUD/Controls/WeaponSwitch"));
	}

	[Fact]
	public void HealPackMapButtonAndWarningDoWhatTheHudShows()
	{
		PlayLevel(0);
		// After 40 damage and 3.1 s the health slider reads 60 and the heal-pack animator is off.
		// Using the pack restores 100 and hides the button.
		Run("tap HUD SkikCutScene", "tap HUD showHealPackButton", "tap " + L("Ninja") + " GotHit 40", "wait 3.1");
		Assert.False(Get<Animator>("HUD/Controls/HealthPack").enabled);
		Assert.Equal(60f, Get<Slider>("HUD/Controls/PlayerProfile/Health").value);
		Run("tap HUD UseHealthPack");
		Assert.Equal(100, Hero.currentHealth);
		Assert.False(Active("HUD/Controls/HealthPack"));
		Run("tap HUD changeMapCameraStatus");
		Assert.True(Active("MapCamera"));
		Assert.Equal("mapButton0", Get<Image>("HUD/Controls/MapButton").sprite.name);

		// A warning shows its caption without the Skip button. After a second warning and 1.5 s
		// the panel is hidden and its caption is empty.
		Run("tap HUD showWarnningForUser Careful!", "wait 1.8");
		Assert.True(Active("HUD/Warning") && !Active("HUD/Warning/Skip"));
		Assert.Equal("Careful!", Get<Text>("HUD/Warning/Caption/Text").text);
		Run("wait 1.3", "tap HUD showWarnningForUser Again", "wait 1.5");
		Assert.False(Active("HUD/Warning"));
		Assert.Equal("", Get<Text>("HUD/Warning/Caption/Text").text);
	}

	[Fact]
	public void DialogsSlideInAndOutAndTheLevelMarkPulses()
	{
		// The level mark's sprite changes within 0.16 s. The pause panel slides in to x 0 within
		// 2.1 s. After exitAnimation it is still active 0.5 s later and gone by 1.3 s.
		StartLevel(0);
		Image mark = Get<Image>("HUD/Panels/LevelObjective/LevelMark");
		string first = mark.sprite.name;
		Run("wait 0.16");
		Assert.NotEqual(first, mark.sprite.name);
		Run("tap HUD HideLevelObjective", "tap HUD PauseLevel", "wait 2.1");
		Assert.Equal(0f, Get("HUD/Panels/LevelPaused").transform.position.x);
		Run("tap HUD/Panels/LevelPaused exitAnimation", "wait 0.5");
		Assert.True(Panel(HUD.GP_Menus.LevelPaused));
		Run("wait 0.8");
		Assert.False(Panel(HUD.GP_Menus.LevelPaused));
	}

	[Fact]
	public void CutScenePlaysTheLevelsCaptionsThenReturnsToPlayAndSkippingEndsItEarly()
	{
		// On level 0 the controls stay hidden during the cut scene. The first caption shows by 8 s
		// and the second by 18 s. By 38 s the cut scene camera and warning are gone, controls are
		// back and Guard0 is not tracking.
		PlayLevel(0);
		Assert.False(Active("HUD/Controls"));
		Run("wait 8");
		Assert.True(Active("HUD/Warning/Caption") && Active("HUD/Warning/Skip"));
		Assert.Equal(GameConstants.cutSceneTexts[0, 0], Get<Text>("HUD/Warning/Caption/Text").text);
		Run("wait 10");
		Assert.Equal(GameConstants.cutSceneTexts[0, 1], Get<Text>("HUD/Warning/Caption/Text").text);
		Run("wait 20");
		Assert.True(Active("HUD/Controls"));
		Assert.False(Active(L("CutScene/CutSceneCamera")) || Active("HUD/Warning"));
		Assert.False(Get<EnemyAI>(L("Guard0")).isAlwaysTracking);

		// Level 9's cut scene ends within 11 s with Guard0 always tracking. The challenge's
		// caption comes at 6.2 s, and skipping starts play at once.
		PlayLevel(9);
		Run("wait 11");
		Assert.True(Get<EnemyAI>(L("Guard0")).isAlwaysTracking && Active("HUD/Controls"));

		PlayLevel(0, true);
		Run("wait 6.2");
		Assert.Equal(GameConstants.cutSceneDungeonTexts[0], Get<Text>("HUD/Warning/Caption/Text").text);
		Run("tap HUD SkikCutScene");
		Assert.True(Get<EnemyAI>(L("Guard0")).isAlwaysTracking && Active("HUD/Controls"));
	}
}
