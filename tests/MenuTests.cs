// Start-up, the main menu, its coin store, loading, sound.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Marks the priest intro as seen, so tests that pass it skip the intro overlay.
	/// </summary>
	const string Intro = "PriestIntroduced=1";
	/// <summary>
	/// Reads the menu coin label as text, so the asserts compare strings such as "556".
	/// </summary>
	static string Coins() { return Get<Text>("MainMenu/Coins/CoinsText").text; }
	static string DialogText() { return Get<Text>("PELDERIXConfirmationDialog(Clone)/Panel/Content/Message").text; }

	[Fact]
	public void StartUpPlaysTheMovieThenShowsTheMainMenuWithMusicAndCoins()
	{
		// With no scene given the run begins at start-up. The default 999 coins show, and the
		// Ninja2 pref unlocks character 2 alone.
		Start(null, "Ninja2=1");
		Assert.Contains("Movie: Vital.mp4", Output);
		Assert.Equal("MainMenu", Engine.sceneName);
		AudioSource music = Get<SoundManager>("SoundManager").MusicAudioSource;
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("menuMusic", music.clip.name);
		Assert.True(Active("MainMenu/MainScreen"));
		Assert.Equal("999", Coins());
		Assert.True(GameConstants.characterUnlocked[2] && !GameConstants.characterUnlocked[1]);
		Assert.Contains("Ad: banner shown", Output);
	}

	[Fact]
	public void CharacterScreenRunsThePriestIntroOnceAndWrapsThroughNinjas()
	{
		Start();
		// Without the Intro pref, Escape cannot leave the intro. The priest prays and the menu
		// ninja crouches after 2.6 s. The whole intro ends by 9.8 s and is saved as seen.
		Run("tap MainMenu Play", "key Escape");
		Assert.True(Active("MainMenu/SelectionScreen") && Active("MainMenu/PriestIntro") && Active("NinjaLive/Priest"));
		Run("wait 2.6");
		Assert.True(Active("MainMenu/PriestIntro/Background2"));
		Assert.Equal("dua", Get<Animation>("NinjaLive/Priest").playing);
		Assert.True(Get<Animator>("NinjaLive/MenuNinja").GetBool("isCrouch"));
		Run("wait 7.2");
		Assert.False(Active("MainMenu/PriestIntro") || Active("NinjaLive/Priest"));

		// Stepping back from character 0 wraps to 4, which is locked and wears cloth4. Stepping
		// forward wraps back to 0.
		Run("tap MainMenu showPreviousNinjaCharacter");
		Assert.Equal(4, GameConstants.currentCharacter);
		Assert.True(Active("MainMenu/SelectionScreen/CharacterView/LockButton"));
		Assert.Equal("cloth4", Get<MainMenu>("MainMenu").ninjaClothMaterial.mainTexture.name);
		Run("tap MainMenu showNextNinjaCharacter");
		Assert.Equal(0, GameConstants.currentCharacter);
		Assert.False(Active("MainMenu/SelectionScreen/CharacterView/LockButton"));
		Run("key Escape");
		Assert.True(Active("MainMenu/MainScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("PriestIntroduced"));
	}

	[Fact]
	public void LevelScreenMovesTheHighlightOffersTheNextLevelAndLoadsAnUnlockedOne()
	{
		// With unlockedLevel_ep=2, levels up to 2 are open and highlighted at 2, and level 3 is
		// locked. Choosing level 5 does nothing, while level 3 offers its unlock dialog.
		Start(null, Intro, "unlockedLevel_ep=2", "coinsInHand=5000");
		Run("tap MainMenu Play", "tap MainMenu LevelSelected");
		const string levels = "MainMenu/SelectionScreen/LevelView/Levels/";
		Assert.True(Active("MainMenu/SelectionScreen/LevelView"));
		Assert.Equal(GameConstants.objectiveTexts[2], Get<Text>("MainMenu/SelectionScreen/LevelView/Objective").text);
		Assert.False(Active(levels + "Level2/Lock") || Active(levels + "Level1/Highlight"));
		Assert.True(Active(levels + "Level3/Lock") && Active(levels + "Level2/Highlight"));

		Run("tap MainMenu setLevelAsCurrent 1");
		Assert.True(Active(levels + "Level1/Highlight") && !Active(levels + "Level2/Highlight"));
		Assert.Equal("levelIndex1", Get<Image>("MainMenu/SelectionScreen/LevelView/LevelIndex").sprite.name);
		Run("tap MainMenu setLevelAsCurrent 5");
		Assert.Null(GameObject.Find("PELDERIXConfirmationDialog(Clone)"));
		Run("tap MainMenu setLevelAsCurrent 3");
		Assert.NotNull(GameObject.Find("PELDERIXConfirmationDialog(Clone)"));
		Run("tap PELDERIXConfirmationDialog(Clone) HideDialog", "tap MainMenu setLevelAsCurrent 2");
		Assert.True(Active(levels + "Level2/Highlight") && !Active(levels + "Level1/Highlight"));

		// Unlocking all levels, then selecting, sets currentLevel to 9 and goes through the
		// Loading scene towards the gameplay scene.
		Run("tap MainMenu UnlockAllNinjasOrLevels",
			"tap PELDERIXConfirmationDialog(Clone) showConfirmationDialog", "tap MainMenu LevelSelected");
		Assert.Equal(9, GameConstants.currentLevel);
		Assert.Equal("Mec_CharSys_01", GameConstants.currentScene);
		Assert.Equal("Loading", Engine.sceneName);
	}

	[Fact]
	public void SingleLevelCostsItsPriceAndAllLevelsWithTooFewCoinsOpensTheLimitedCoinsDialog()
	{
		// 1000 − 444 leaves 556. Unlocking all levels would cost 3556, more than 556, so
		// confirming only leads to the buy-coins dialog and then the store, and the coins stay as
		// they were.
		Start(null, Intro, "coinsInHand=1000");
		Run("tap MainMenu Play", "tap MainMenu LevelSelected", "tap MainMenu setLevelAsCurrent 1");
		Assert.Equal("Do you want to unlock this level by 444 coins?", DialogText());
		Run("tap PELDERIXConfirmationDialog(Clone) showConfirmationDialog");
		Assert.Equal("556", Coins());
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevel_ep"));
		Assert.False(Active("MainMenu/SelectionScreen/LevelView/Levels/Level1/Lock"));

		Run("tap MainMenu UnlockAllNinjasOrLevels");
		Assert.Equal("Do you want to unlock all levels by 3556 coins?", DialogText());
		Run("tap PELDERIXConfirmationDialog(Clone) showConfirmationDialog", "tap PELDERIXBuyCoinsDialog(Clone) showStore");
		Assert.Equal("556", Coins());
		Assert.NotNull(GameObject.Find("PELDERIXStore(Clone)"));
		Assert.Null(GameObject.Find("PELDERIXBuyCoinsDialog(Clone)"));
	}

	[Fact]
	public void SingleNinjaCostsItsPriceAndAllNinjasCostTheLockedOnes()
	{
		// 8000 − 1200 leaves 6800, and the remaining locked ninjas cost 4800 together, leaving
		// 2000.
		Start(null, Intro, "coinsInHand=8000");
		Run("tap MainMenu Play", "tap MainMenu showNextNinjaCharacter", "tap MainMenu UnlockNinja");
		Assert.Equal("Do you want to unlock this ninja by 1200 coins?", DialogText());
		Run("tap PELDERIXConfirmationDialog(Clone) showConfirmationDialog");
		Assert.Equal("6800", Coins());
		Assert.Equal(1, PlayerPrefs.GetInt("Ninja1"));
		Assert.False(Active("MainMenu/SelectionScreen/CharacterView/LockButton"));

		Run("tap MainMenu UnlockAllNinjasOrLevels");
		Assert.Equal("Do you want to unlock all ninjas by 4800 coins?", DialogText());
		Run("tap PELDERIXConfirmationDialog(Clone) showConfirmationDialog");
		Assert.Equal("2000", Coins());
		Assert.Equal(new[] { true, true, true, true, true }, GameConstants.characterUnlocked);
		Assert.False(Active("MainMenu/SelectionScreen/UnlockAll"));
	}

	[Fact]
	public void WeaponStoreSellsItemsShowsThemOnTheNinjaAndSetsTheBoost()
	{
		Start(null, Intro, "coinsInHand=5000");
		// Only the claw (item 15) and item 17 are bought here; the sword 3 dialog is hidden
		// unconfirmed. 5000 − 1000 − 1080 = 2920, so the label's 2254 means item 17 cost 666. The
		// boost is 31 with sword 0 and 51 with sword 2.
		Run("tap MainMenu Play", "tap MainMenu ShowWeaponStore", "tap MainMenu OpenClawAndMaskBuyDialog MainMenu/WeaponStore");
		Assert.True(Active("MainMenu/ClawMaskDialog") && !Active("MainMenu/WeaponStore"));
		Run("tap MainMenu BuySwordFromStore 3", "tap PELDERIXConfirmationDialog(Clone) HideDialog", "tap MainMenu BuyExtraWeaponFromStore 15");
		Assert.Equal("Do you want to unlock this Claw by 1000 coins?", DialogText());
		Run("tap PELDERIXConfirmationDialog(Clone) showConfirmationDialog", "tap MainMenu BuyExtraWeaponFromStore 17",
			"tap PELDERIXConfirmationDialog(Clone) showConfirmationDialog");
		Assert.True(Get<SkinnedMeshRenderer>("NinjaLive/MenuNinja/N_Claws").enabled && Get<SkinnedMeshRenderer>("NinjaLive/MenuNinja/N_Bandage").enabled);
		Assert.False(Get<SkinnedMeshRenderer>("NinjaLive/MenuNinja/N_Hood").enabled || Active("MainMenu/ClawMaskDialog/Panel/ClawLock"));
		Assert.Equal(31, GameConstants.boostFactore);

		Run("tap MainMenu OpenSwordBuyDialog MainMenu/WeaponStore", "tap MainMenu BuySwordFromStore 2");
		Assert.Equal("Do you want to unlock this sword by 1080 coins?", DialogText());
		Run("tap PELDERIXConfirmationDialog(Clone) showConfirmationDialog");
		Assert.Equal("2254", Coins());
		Assert.True(Active("NinjaLive/MenuNinja/Swords/Sword2") && !Active("NinjaLive/MenuNinja/Swords/Sword0"));
		Assert.Equal(51, GameConstants.boostFactore);
		Run("tap MainMenu SelectCurrentSword 0");
		Assert.True(Active("NinjaLive/MenuNinja/Swords/Sword0") && !Active("NinjaLive/MenuNinja/Swords/Sword2"));
		Assert.Equal(31, GameConstants.boostFactore);
	}

	[Fact]
	public void RealMoneyPurchasesAnswerUnpaidAndGrantNothing()
	{
		// With unpaid answers, Remove Ads, buying coins and restoring grant nothing. The store
		// closes and the coins stay 999.
		Start();
		Run("tap MainMenu RemoveAds");
		Assert.Contains("Billing: com.example.survival.fight.ninja.warrior.hero.removeads unpaid", Output);
		Assert.True(Active("MainMenu/MainScreen/RemoveAds") && !Active("InAppSheet"));
		Run("tap MainMenu OpenStore", "tap PELDERIXStore(Clone) Buy PELDERIXStore(Clone)/coins2000", "tap PELDERIXStore restorePurchases");
		Assert.False(ConsoliPELDERIXUtills.areAdsRemoved());
		Assert.Equal("999", Coins());
		Assert.Null(GameObject.Find("PELDERIXStore(Clone)"));
	}

	[Fact]
	public void PaidCoinPackAddsTheCoinsItsNameCarries()
	{
		Start();
		// With paid answers, the coins2000 pack adds 2000 to the default 999.
		PELDERIXInAppPurchases.answerPaid = true;
		Run("tap MainMenu OpenStore", "tap PELDERIXStore(Clone) Buy PELDERIXStore(Clone)/coins2000");
		Assert.Equal("2999", Coins());
		Assert.False(ConsoliPELDERIXUtills.areAdsRemoved());
	}

	[Fact]
	public void RewardedVideoAddsCoinsAndTheMenuShowsThem()
	{
		Start();
		// The rewarded video adds 200, 250 or 300 to 999, and the label must already show the
		// saved total.
		Run("tap MainMenu OpenStore", "tap PELDERIXStore(Clone) WatchVideoToGetSurrikenArrow", "wait 0.02");
		Assert.Contains(PlayerPrefs.GetInt("coinsInHand"), new[] { 1199, 1249, 1299 });
		Assert.Equal(PlayerPrefs.GetInt("coinsInHand").ToString(), Coins());
	}

	[Fact]
	public void BackClosesTheStoreThenStepsBackThenShowsTheExitAd()
	{
		Start(null, Intro);
		// Escape unwinds one step at a time: store, level view, character view, main screen. Only
		// the Escape from the main screen shows the exit ad.
		Run("tap MainMenu Play", "tap MainMenu LevelSelected", "tap MainMenu OpenStore", "key Escape");
		Assert.Null(GameObject.Find("PELDERIXStore(Clone)"));
		Assert.True(Active("MainMenu/SelectionScreen/LevelView"));
		Run("key Escape");
		Assert.True(Active("MainMenu/SelectionScreen/CharacterView") && !Active("MainMenu/SelectionScreen/LevelView"));
		Run("key Escape");
		Assert.True(Active("MainMenu/MainScreen") && !Active("MainMenu/SelectionScreen"));
		Assert.DoesNotContain("exit ad", Output);
		Run("key Escape");
		Assert.Contains("Ad: exit ad", Output);
	}

	[Fact]
	public void RateUsPrivacyPolicyAndMoreGamesOpenTheirAddresses()
	{
		Start();
		// Each tap must write its own "Open URL" line to the output.
		Run("tap MainMenu RateUs", "tap MainMenu PrivacyPolicy", "tap MainMenu MoreGames");
		Assert.Contains("Open URL: market://details?id=com.example.survival.fight.ninja.warrior.hero", Output);
		Assert.Contains("Open URL: http://studio.example/privacy-policy/", Output);
		Assert.Contains("Open URL: market://search?q=pub:com.example.survival.fight.ninja.warrior.hero", Output);
	}

	[Fact]
	public void LoadingSpinsUntilTheGameplaySceneIsLoaded()
	{
		Start(null, Intro);
		// The first LevelSelected opens the level view and the second starts loading. The spinner
		// turns while Loading is up, and 0.1 s later level 0 is spawned in the gameplay scene.
		Run("tap MainMenu Play", "tap MainMenu LevelSelected", "tap MainMenu LevelSelected", "wait 0.02");
		Assert.Equal("Loading", Engine.sceneName);
		Assert.NotEqual(0f, Get("Loading/Spinner").transform.localEulerAngles.z);
		Run("wait 0.1");
		Assert.Equal("Mec_CharSys_01", Engine.sceneName);
		Assert.NotNull(GameObject.Find("Level0(Clone)"));
	}

	[Fact]
	public void SoundPlaysOneEffectAtATimeWithVoiceAndFootstepsOnTheirOwnChannels()
	{
		Start();
		SoundManager sm = Get<SoundManager>("SoundManager");
		// Sound 15 requested at the same moment as sound 1 does not replace it. 0.6 s later it
		// plays. Music 3 is levelSuccessMusic and does not loop.
		Run("wait 1", "tap SoundManager PlaySound 1", "tap SoundManager PlaySound 15", "tap SoundManager PlayVoiceOverSound 6", "wait 0.02");
		Assert.Equal("closedDoorSound", sm.SoundAudioSource.clip.name);
		Assert.Equal("terrifiedVO0", sm.VoiceOverAudioSource.clip.name);
		Run("wait 0.6", "tap SoundManager PlaySound 15", "tap SoundManager PlayMusic 3");
		Assert.Equal("itemPicSound", sm.SoundAudioSource.clip.name);
		Assert.True(sm.MusicAudioSource.clip.name == "levelSuccessMusic" && !sm.MusicAudioSource.loop);

		// Supplies an AudioSource on MainMenu for PlaySoundWithAudioSource. Index 0 plays looping
		// footsteps on the extra channel at pitch 1, and at pitch 0.75 on the given source. Index
		// 100 stops the source, and PlayExtraSound 0 0 mutes the extra channel.
		AudioSource source = Get("MainMenu").AddComponent<AudioSource>();
		Run("tap SoundManager PlayExtraSound 2 1", "tap SoundManager PlaySoundWithAudioSource MainMenu 0", "wait 0.1");
		Assert.True(sm.ExtraAudioSource.loop && sm.ExtraAudioSource.pitch == 1f && sm.ExtraAudioSource.clip.name == "footStepsSound");
		Assert.True(source.isPlaying && source.pitch == 0.75f && source.clip.name == "footStepsSound");
		Run("tap SoundManager PlaySoundWithAudioSource MainMenu 100", "tap SoundManager PlayExtraSound 0 0");
		Assert.False(source.isPlaying);
		Assert.True(sm.ExtraAudioSource.mute);

		// Going to gameplay and pressing Home brings back menuMusic.
		Run("tap MainMenu Play", "tap MainMenu LevelSelected", "tap MainMenu LevelSelected", "wait 0.2", "tap HUD Home", "wait 0.2");
		Assert.Equal("menuMusic", sm.MusicAudioSource.clip.name);
	}
}
