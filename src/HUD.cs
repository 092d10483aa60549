/*
 * Runs the in-level interface: it shows the gameplay controls, opens and closes menu panels,
 * reacts to the end of a level, and passes ad rewards and coin purchases on to the player. Child 0
 * of this object holds the gameplay controls, child 1 holds the menu panels in the same order as
 * GP_Menus, and child 2 holds a text overlay for warnings. Update first finds the player. After
 * that, each frame it copies the player's health and ammo into the HUD and polls the shared
 * GameConstants.currentGameState to open the failed, completed or objective panel. The menu
 * methods write that same state back, which keeps the polling and the button handlers in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CnControls;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class HUD : MonoBehaviour ,IGSSStore
{
	/// <summary>
	/// Each value except GamePlayHUD is the sibling index of a panel under child 1, so reordering
	/// either the values or the panels breaks every GetChild lookup. GamePlayHUD marks that no
	/// panel is open.
	/// </summary>
	public enum GP_Menus
	{
		LevelCompleted,
		LevelFaided,
		LevelPaused,
		LevelObjective,
		RateUs,
		BuyArrowSurriken,
		BuyArrow,
		BuySurriken,
		Challenge,
		Store,
		GamePlayHUD = -1
	}
	
	public GameObject subMenus;
	public GameObject hudControls;
	public GameObject mapCam;
	public GameObject mapEnv;
	public GameObject gates;
	
	public TouchController leftStick;
	public Touchpad touchPad;
	
	public Button nextLevelBtn;
	public Button showCamBtn;
	public Button weaponSwitchBtn;
	public Button selectWeaponBtn;
	public Button healthRefillerBtn;
	public Button climbBtn;
	public Button kickBtn;
	public Button punchBtn;
	public Button throwBtn;
	
	public Text objectiveTxt;
	public Text arrowCounter;
	public Text surrikenCounter;
	public Text cutSceneTxt;
		
	public GameObject enemyProfile;
	public GameObject playerProfile;
	public Sprite[] playerProfilePics;
	public Sprite[] killingCounters;
	public Sprite[] enemyProfileProfilePics;
	public Sprite[] mapCamBtnSprites;
	public Sprite[] weaponSprites;
	public Sprite[] movesSprites;

	public GameObject externalArea;
	
	public GameObject watchVideoToGetHealthBtn;
	public GameObject watchVideoToGetSurrikenArrowBtn;
		
	/// <summary>
	/// Set from outside this class. Update copies it onto the climb button every frame.
	/// </summary>
	public bool isClimbBtnVisible;
	
	private Slider playerHealthBar;
	private Slider playerPowerStatusBar;
		
	/// <summary>
	/// Stays null until Update finds the player object or setPlayerController is called. Until then
	/// Update does nothing else.
	/// </summary>
	private HeroCtrl mPlayerConroller;
	private EnemyAI mEnemyController;
	
	private SoundManager mSoundManager;
	
	/// <summary>
	/// isLevelFailed and isLevelCompleted latch the level-end state. Update therefore opens each
	/// end panel only once, even though the state it polls stays set.
	/// </summary>
	private bool isLevelFailed;
	private bool isLevelCompleted;
	private bool isSurrikenSelected;
	/// <summary>
	/// True only between asking for a rewarded video and granting its reward, so rewards from
	/// videos requested elsewhere are ignored here.
	/// </summary>
	private bool isWatchVideoForReward;
	private bool isWarnningDisplayed;
		
	/// <summary>
	/// Starts true to match the map being shown during the objective. changeMapCameraStatus flips
	/// it.
	/// </summary>
	private bool isMapCamVisible = true;
	
	/// <summary>
	/// Names the panel currently open under child 1. ResumeLevel closes the panel with this index.
	/// </summary>
	public GP_Menus currentMeue = GP_Menus.LevelObjective;
	
	/// <summary>
	/// Subscribed while enabled and removed in OnDisable, so a disabled HUD gets no reward
	/// callbacks from the ad library.
	/// </summary>
	private void OnEnable()
	{
		ConsoliAds.onRewardedVideoAdShownEvent += showRewardedVideo ;
		
	}
	
	private void OnDisable()
	{
		ConsoliAds.onRewardedVideoAdShownEvent -= showRewardedVideo;
	}
	
	/// <summary>
	/// Runs for every rewarded video shown while this HUD is enabled, and is also reached through
	/// ShowVideoReward; it grants once, and only when this HUD asked for the video. The branch
	/// order matters: a failed level takes priority, so a revive is granted instead of ammo.
	/// </summary>
	public void showRewardedVideo ()
	{
		if(!isWatchVideoForReward) return;
		ConsoliPELDERIXUtills.logScreen("Watched Rewarded Video:InGamePlay");
		
		isWatchVideoForReward = false;
		
		if(isLevelFailed)
		{
			// Revives the player at half of total health (for example, 100 becomes 50) and resets
			// the player's states.
			mPlayerConroller.currentHealth = ((mPlayerConroller.getTotalHealth())/2);
			mPlayerConroller.ResetPlayerAllStates();
		}
		else if(isSurrikenSelected)
		{
			// Closes the buy-choice panel and the shuriken purchase panel before resuming.
			transform.GetChild(1).GetChild((int)GP_Menus.BuyArrowSurriken).gameObject.SetActive(false);
			transform.GetChild(1).GetChild((int)GP_Menus.BuySurriken).gameObject.SetActive(false);

			// Random.Range with integers excludes the upper bound, so this sets the count to 4, 5
			// or 6 instead of adding to it.
			mPlayerConroller.maxSurrikenContains = UnityEngine.Random.Range(4,7);
		}
		else
		{
			
			transform.GetChild(1).GetChild((int)GP_Menus.BuyArrowSurriken).gameObject.SetActive(false);
			transform.GetChild(1).GetChild((int)GP_Menus.BuyArrow).gameObject.SetActive(false);
			
			mPlayerConroller.maxArrowContains = UnityEngine.Random.Range(4,7);
		}
		
		// ResumeLevel sets the state back to GamePlay, which stops Update reopening the end panel.
		// Clearing the latches after that lets a later death or win open its panel again.
		ResumeLevel();
		
		isLevelFailed = false;
		isLevelCompleted = false;
		
	}
	
	/// <summary>
	/// Resets the static per-level counters and the time scale, because those statics outlive the
	/// scene. It then opens the objective panel and schedules the map to hide after 5 seconds.
	/// </summary>
	void Start()
	{
		
		GameConstants.isShieldVisible = false;
		Time.timeScale = 1f;
		currentMeue = GP_Menus.LevelObjective;
		
		mSoundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		
		mapEnv.SetActive(true);
		LevelObjective();
		
		isLevelFailed = false;
		isLevelCompleted = false;
		
		StartCoroutine(HideMap(5));

		GameConstants.EnemyDiedByArrowCounter = 0;
		GameConstants.EnemyDiedCounter = 0;
		GameConstants.EnemyDiedBySurrikenCounter = 0;
		GameConstants.CivillionDiedCounter = 0;
		GameConstants.TotalEnemyCounter = 0;
		GameConstants.isTrackedByEnemy = false;
		
		ConsoliPELDERIXUtills.showBanner();
		ConsoliPELDERIXUtills.logScreen("Played:E1:Lvl:" + GameConstants.currentLevel);
		
	}
	
	/// <summary>
	/// Hides the map only if it is still shown, so a map the player already closed is not toggled
	/// back open.
	/// </summary>
	IEnumerator HideMap(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		if(isMapCamVisible)
		{
			changeMapCameraStatus();
		}
		
	}
	
	void Update()
	{
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Back();
		}
		
		// The player may spawn after the HUD, so it is looked up by name each frame. The frame
		// that finds it only binds the health bar and returns.
		if(mPlayerConroller == null)
		{
			GameObject player = GameObject.Find("Ninja");
			
			if(player != null)
			{
				mPlayerConroller = player.GetComponent<HeroCtrl>();
				setPlayerStatus();		
			}
			return ;
		}

		climbBtn.gameObject.SetActive(isClimbBtnVisible);
		
		surrikenCounter.text = mPlayerConroller.maxSurrikenContains.ToString();
		arrowCounter.text = mPlayerConroller.maxArrowContains.ToString();
		
		playerHealthBar.value = mPlayerConroller.currentHealth;
		
		// An end panel opens only when the state calls for it, its panel is not yet active and its
		// latch is clear. The objective panel has no latch and reopens whenever the state is
		// LevelObjective and the panel is hidden.
		if(GameConstants.currentGameState == GameConstants.GameState.LevelFailed && !(transform.GetChild(1).GetChild((int)GP_Menus.LevelFaided).gameObject.activeSelf) && !isLevelFailed)
		{
			isLevelFailed = true;
			LevelFailed();
		}
		else if(GameConstants.currentGameState == GameConstants.GameState.LevelCompleted && !(transform.GetChild(1).GetChild((int)GP_Menus.LevelCompleted).gameObject.activeSelf) && !isLevelCompleted)
		{
			isLevelCompleted = true;
			LevelComplete();
		}
		else if(GameConstants.currentGameState == GameConstants.GameState.LevelObjective && !(transform.GetChild(1).GetChild((int)GP_Menus.LevelObjective).gameObject.activeSelf))
		{
			LevelObjective();
		}
	}
	
	void setPlayerStatus()
	{
		
		// The health bar's maximum is the player's health at binding time, so the bar starts full.
		playerHealthBar = playerProfile.transform.GetChild(1).GetComponent<Slider>();
		playerHealthBar.value = playerHealthBar.maxValue = mPlayerConroller.currentHealth;
		
		// Hides the counter of any weapon that starts with no ammo. With no shurikens, the throw
		// button is hidden too.
		if(mPlayerConroller.maxArrowContains <= 0)
		{
			arrowCounter.transform.parent.gameObject.SetActive(false);
		}
		
		if(mPlayerConroller.maxSurrikenContains <= 0)
		{
			surrikenCounter.transform.parent.gameObject.SetActive(false);
			throwBtn.gameObject.SetActive(false);
		}
		
	}
	
	public void showWeaponSwitchButton()
	{
		weaponSwitchBtn.gameObject.SetActive(true);
	}
	
	public void HideWeaponSwitchButton()
	{
		weaponSwitchBtn.gameObject.SetActive(false);
	}
	
	public void setPlayerController(Transform pPlayer)
	{
		
		mPlayerConroller = pPlayer.GetComponent<HeroCtrl>();
		setPlayerStatus();
		
	}
	
	/// <summary>
	/// Flips map visibility and swaps the button sprite, using index 0 while the map is shown and
	/// index 1 while it is hidden. The map environment and the map camera both follow the same
	/// flag.
	/// </summary>
	public void changeMapCameraStatus()
	{
		
		mSoundManager.PlaySound(0);
		
		isMapCamVisible = !isMapCamVisible;
		
		if(isMapCamVisible)
		{
			showCamBtn.transform.GetComponent<Image>().sprite = mapCamBtnSprites[0];
		}
		else
		{
			showCamBtn.transform.GetComponent<Image>().sprite = mapCamBtnSprites[1];
		}
		
		mapEnv.SetActive(isMapCamVisible);
		
		mapCam.SetActive(isMapCamVisible);
		
	}
	
	/// <summary>
	/// After 4 seconds, hides the map camera and reveals the map button.
	/// </summary>
	IEnumerator HideMapCamFromHUD()
	{
		yield return new WaitForSeconds(4f);
		
		mapCam.SetActive(false);
		showCamBtn.gameObject.SetActive(true);
		
	}
	
	public void RestartLevel()
	{
		
		// Restarting from a challenge leaves challenge mode and goes back to the main level that
		// offered it: challenges 0, 1 and 2 map to levels 1, 4 and 7.
		if(GameConstants.isDungeonModeActivated)
		{
			
			GameConstants.isDungeonModeActivated = false;
			
			switch(GameConstants.currentDungeonLevel)
			{
				
				case 0:
					GameConstants.currentLevel = 1;
				break;
				
				case 1:
					GameConstants.currentLevel = 4;
				break;
				
				case 2:
					GameConstants.currentLevel = 7;
				break;
				
			}
			
		}
		
		SceneManager.LoadSceneAsync(GameConstants.LOADING_SCREEN);
		
		ConsoliPELDERIXUtills.logScreen("Restart:E1:Lvl:" + GameConstants.currentLevel);
		
	}
	
	public void NextLevel()
	{
		
		GameConstants.isLevelSelection = true;
		
		// In challenge mode the level is first mapped back to the one that offered the challenge,
		// so the increment below moves on from there. For example, challenge 1 gives level 4,
		// which becomes 5.
		if(GameConstants.isDungeonModeActivated)
		{
			
			GameConstants.isDungeonModeActivated = false;
			
			switch(GameConstants.currentDungeonLevel)
			{
				
				case 0:
				GameConstants.currentLevel = 1;
				break;
				
				case 1:
				GameConstants.currentLevel = 4;
				break;
				
				case 2:
				GameConstants.currentLevel = 7;
				break;
				
			}
		}
		
		GameConstants.currentLevel ++;
		
		SceneManager.LoadSceneAsync(GameConstants.LOADING_SCREEN);
		ConsoliPELDERIXUtills.logScreen("NextLevel:E1:Lvl:" + GameConstants.currentLevel);
		
	}
	
	public void LevelSelection()
	{
		
		GameConstants.isLevelSelection = true;
		GameConstants.currentScene = GameConstants.MAIN_SCREEN;
		SceneManager.LoadSceneAsync(GameConstants.LOADING_SCREEN);
		ConsoliPELDERIXUtills.logScreen("BackToLevelSelection");
		
	}
	
	public void Home()
	{
		GameConstants.currentScene = GameConstants.MAIN_SCREEN;
		SceneManager.LoadSceneAsync(GameConstants.LOADING_SCREEN);
		
		ConsoliPELDERIXUtills.logScreen("BackToHome");
		
	}
	
	/// <summary>
	/// Closes every dialog and the panel container, sets the state to GamePlay and shows the
	/// controls. Back reads that state, so the next Escape press pauses.
	/// </summary>
	public void ResumeLevel()
	{
		
		mSoundManager.PlaySound(0);
		
		mSoundManager.PlayMusic(1);
		
		HideAllDialogs();
		
		transform.GetChild(1).gameObject.SetActive(false);
		transform.GetChild(1).GetChild((int)currentMeue).gameObject.SetActive(false);
		
		
		GameConstants.currentGameState = GameConstants.GameState.GamePlay;
		currentMeue = GP_Menus.GamePlayHUD;
		
		transform.GetChild(0).gameObject.SetActive(true);
				
		ConsoliPELDERIXUtills.logScreen("Resumed Level");
		
	}
	
	/// <summary>
	/// Shows an ad, hides the controls and opens the paused panel. The LevelPaused state makes
	/// Escape resume.
	/// </summary>
	public void PauseLevel()
	{
		ConsoliPELDERIXUtills.showAd(3);
		mSoundManager.PlaySound(0);
		
		mSoundManager.PlayMusic(4);
		
		transform.GetChild(0).gameObject.SetActive(false);
		
		GameConstants.currentGameState = GameConstants.GameState.LevelPaused;
		currentMeue = GP_Menus.LevelPaused;
		
		transform.GetChild(1).gameObject.SetActive(true);
		transform.GetChild(1).GetChild((int)currentMeue).gameObject.SetActive(true);
		
		ConsoliPELDERIXUtills.logScreen("Paused Level");
		
	}
	
	public void LevelComplete()
	{
		// Halves the time scale to slow the finish. showLevelEndDelay restores normal speed when
		// the panel opens.
		Time.timeScale = 0.50f;
		
		if(GameConstants.isDungeonModeActivated)
		{
			// Challenge levels change neither the unlocked level nor the next-level button. They
			// only pass true to the store's reward call.
			PELDERIXStore.Instance.GiveRewardOnLevelComplete(this,true);
			ConsoliPELDERIXUtills.logScreen("LevelSuccess:E1:Dungeon:" + GameConstants.currentDungeonLevel);
		}
		else
		{
			
			// The next-level button is disabled from level 8 on (8 + 1 >= Total_Levels_In_Game, 9);
			// below that, the unlocked level is only raised, never lowered.
			if((GameConstants.currentLevel + 1) >= GameConstants.Total_Levels_In_Game)
			{
				nextLevelBtn.interactable = false;
			}
			else
			{
				// Example: finishing level 3 with unlockedLevel 3 stores 4, while replaying level
				// 2 leaves it at 4.
				if(GameConstants.currentLevel >= GameConstants.unlockedLevel)
				{
					GameConstants.unlockedLevel = GameConstants.currentLevel + 1;
					
					PlayerPrefs.SetInt("unlockedLevel_ep",GameConstants.unlockedLevel);
					PlayerPrefs.Save();
				}
			}
			
			PELDERIXStore.Instance.GiveRewardOnLevelComplete(this,false);	
			ConsoliPELDERIXUtills.logScreen("LevelSuccess:E1:Lvl:" + GameConstants.currentLevel);
			
		}
		
		transform.GetChild(0).gameObject.SetActive(false);
		
		GameConstants.currentGameState = GameConstants.GameState.LevelCompleted;
		currentMeue = GP_Menus.LevelCompleted;
		
		// The panel opens after a delay so that the slowed finish plays out first.
		StartCoroutine(showLevelEndDelay());
		
	}
	
	/// <summary>
	/// Uses the same slow motion and delayed panel as LevelComplete, but changes no progress.
	/// </summary>
	public void LevelFailed()
	{
		Time.timeScale = 0.50f;

		transform.GetChild(0).gameObject.SetActive(false);
		
		GameConstants.currentGameState = GameConstants.GameState.LevelFailed;
		currentMeue = GP_Menus.LevelFaided;

		StartCoroutine(showLevelEndDelay());
		
		if(GameConstants.isDungeonModeActivated)
		{
			ConsoliPELDERIXUtills.logScreen("LevelFailed:E1:Dungeon:" + GameConstants.currentDungeonLevel);
		}
		else
		{
			ConsoliPELDERIXUtills.logScreen("LevelFailed:E1:Lvl:" + GameConstants.currentLevel);
		}
		
	}
	
	/// <summary>
	/// The text comes from the challenge list indexed by currentDungeonLevel, or from the level
	/// list indexed by currentLevel. Each array needs an entry for every index in use.
	/// </summary>
	public void LevelObjective()
	{
		
		mSoundManager.PlayMusic(4);
		
		transform.GetChild(0).gameObject.SetActive(false);
		
		GameConstants.currentGameState = GameConstants.GameState.LevelObjective;
		currentMeue = GP_Menus.LevelObjective;

		if(GameConstants.isDungeonModeActivated)
		{
			objectiveTxt.text = GameConstants.dungeonTxts[GameConstants.currentDungeonLevel];
		}
		else
		{
			objectiveTxt.text = GameConstants.objectiveTexts[GameConstants.currentLevel];
		}
		
		transform.GetChild(1).gameObject.SetActive(true);
		transform.GetChild(1).GetChild((int)currentMeue).gameObject.SetActive(true);
		
		
	}
	
	/// <summary>
	/// changeMapCameraStatus flips the map's visibility, so if the 5-second timer has already
	/// hidden the map, this shows it again.
	/// </summary>
	public void HideLevelObjective()
	{
		
		ResumeLevel();
		
		changeMapCameraStatus();
		
		StartCoroutine(HideArrowIndicatiors());
		
	}
	
	IEnumerator HideArrowIndicatiors()
	{
		
		yield return new WaitForSeconds(2.5f);

	}
	
	private void ShowRateUs()
	{
		transform.GetChild(1).GetChild((int)GP_Menus.RateUs).gameObject.SetActive(true);
	}
	
	public void HideRateUs()
	{
		
		mSoundManager.PlaySound(0);
		
		transform.GetChild(1).GetChild((int)GP_Menus.RateUs).gameObject.SetActive(false);
	}
	
	public void RateUs()
	{
		mSoundManager.PlaySound(0);
		// The stored flag stops the rate prompt in showLevelEndDelay from appearing again.
		PlayerPrefs.SetInt("RateUS",1);
		PlayerPrefs.Save();
		
		Application.OpenURL("market://details?id=com.example.ninjagame");
		ConsoliPELDERIXUtills.logScreen("RateUs Selected:InGamePlay");
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so at the 0.5 time scale set at level end, this first wait
	/// lasts about 2 real seconds.
	/// </summary>
	IEnumerator showLevelEndDelay()
	{
		yield return new WaitForSeconds(1f);
		transform.GetChild(1).gameObject.SetActive(true);
		// Dialogs are cleared after the container is shown, so only the end panel named by
		// currentMeue stays visible.
		HideAllDialogs();
		transform.GetChild(1).GetChild((int)currentMeue).gameObject.SetActive(true);
		
		Time.timeScale = 1f;
	
		
		if(currentMeue == GP_Menus.LevelFaided)
		{
			mSoundManager.PlayMusic(2);
		}
		else if(currentMeue == GP_Menus.LevelCompleted)
		{
			
			mSoundManager.PlayMusic(3);
			
			// The rate prompt follows completed even levels above 0 until the player rates, for
			// example levels 2, 4 and 6. When it shows, the challenge offer and the challenge-mode
			// reset below are skipped.
			if(GameConstants.currentLevel > 0 && (GameConstants.currentLevel % 2) == 0 && PlayerPrefs.GetInt("RateUS",0) == 0 &&  (currentMeue == GP_Menus.LevelCompleted))
			{
				
				ShowRateUs();
				
			}
			else
			{
				
				if(!(GameConstants.isDungeonModeActivated))
				{
					
					// Levels 1, 4 and 7 offer a challenge. AcceptChallenge maps them to challenges
					// 0, 1 and 2.
					if(GameConstants.currentLevel == 1 || GameConstants.currentLevel == 4 || GameConstants.currentLevel == 7)
					{
						transform.GetChild(1).GetChild((int)GP_Menus.Challenge).gameObject.SetActive(true);
					}
				}
				
				if(GameConstants.isDungeonModeActivated)
				{
					
					// Finishing a challenge returns to normal mode at the level that offered it,
					// so NextLevel then moves on from that level.
					GameConstants.isDungeonModeActivated = false;
					
					switch(GameConstants.currentDungeonLevel)
					{
						case 0:
						GameConstants.currentLevel = 1;
						break;
						
						case 1:
						GameConstants.currentLevel = 4;
						break;
						
						case 2:
						GameConstants.currentLevel = 7;
						break;
					}
				}
			}
			
		}
		
		yield return new WaitForSeconds(0.5f);
		
		// The ad is shown half a second after the panel.
		ConsoliPELDERIXUtills.showAd(2);
		
	}
	
	private void HideAllDialogs()
	{
		
		// Clears panels LevelCompleted to BuySurriken only; the challenge panel is closed through
		// RejectChallenge or scene change.
		for(int i = 0; i <= (int)GP_Menus.BuySurriken; i ++)
		{
			transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
		}
		
	}
	
	public void showHealPackButton()
	{
		healthRefillerBtn.gameObject.SetActive(true);
		StartCoroutine(ResetButtonAnimation(healthRefillerBtn));
	}
	
	/// <summary>
	/// Refills health to the total and removes the button, so each showHealPackButton call allows
	/// one use.
	/// </summary>
	public void UseHealthPack()
	{
		healthRefillerBtn.gameObject.SetActive(false);
		mPlayerConroller.currentHealth = mPlayerConroller.getTotalHealth();
	}
	
	/// <summary>
	/// After 3 seconds, stops the button's Animator and resets its scale to 1 so the button rests
	/// at normal size.
	/// </summary>
	IEnumerator ResetButtonAnimation(Button pBtn)
	{
		yield return new WaitForSeconds(3f);
		
		pBtn.transform.GetComponent<Animator>().enabled = false;
		pBtn.transform.localScale = new Vector3(1f,1f,1f);
	}
	
	/// <summary>
	/// The flag is set after the request. When the video is shown, showRewardedVideo reads
	/// isLevelFailed and grants a revive.
	/// </summary>
	public void WatchVideoOnLevelFailed()
	{	
		mSoundManager.PlaySound(0);
		ConsoliPELDERIXUtills.showRewardedVideo();
		isWatchVideoForReward = true;
	}
		
	/// <summary>
	/// Maps Escape to the current state: the objective closes, an end screen goes home, pause
	/// resumes and play pauses. Other states do nothing.
	/// </summary>
	private void Back()
	{
		
		if(GameConstants.currentGameState == GameConstants.GameState.LevelObjective)
		{
			HideLevelObjective();
		}
		else if(GameConstants.currentGameState == GameConstants.GameState.LevelFailed
				|| GameConstants.currentGameState == GameConstants.GameState.LevelCompleted)
		{
			Home();
		}
		else if(GameConstants.currentGameState == GameConstants.GameState.LevelPaused)
		{
			ResumeLevel();
		}
		else if(GameConstants.currentGameState == GameConstants.GameState.GamePlay)
		{
			PauseLevel();
		}
		
	}
	
	public SoundManager getSoundManager()
	{
		return mSoundManager;
	}
	
	/// <summary>
	/// Rebuilds the action buttons for the player's weapon. punchBtn is the main attack and its
	/// sprite changes per weapon, kickBtn is hidden for the bow, and throwBtn shows only when
	/// unarmed.
	/// </summary>
	public void weaponSelected()
	{
		
		weaponSwitchBtn.gameObject.SetActive(false);
		arrowCounter.transform.parent.gameObject.SetActive(false);
		
		punchBtn.interactable = true;
		
		if(mPlayerConroller.weaponState == HeroCtrl.WeaponState.Bow)
		{
			
			kickBtn.gameObject.SetActive(false);
			throwBtn.gameObject.SetActive(false);
			
			punchBtn.GetComponent<Image>().sprite = movesSprites[2];
			
			punchBtn.gameObject.SetActive(true);
			
			selectWeaponBtn.GetComponent<Image>().sprite = weaponSprites[2];
			
			arrowCounter.transform.parent.gameObject.SetActive(true);
			
			// With no arrows, the attack button is hidden only when currentLevel is below 1.
			if(mPlayerConroller.maxArrowContains <= 0 && GameConstants.currentLevel < 1)
			{
				punchBtn.gameObject.SetActive(false);
			}
			
		}
		else if(mPlayerConroller.weaponState == HeroCtrl.WeaponState.Sword)
		{
			
			kickBtn.gameObject.SetActive(true);
			throwBtn.gameObject.SetActive(false);
			
			punchBtn.GetComponent<Image>().sprite = movesSprites[0];
			
			punchBtn.gameObject.SetActive(true);
			kickBtn.GetComponent<Image>().sprite = movesSprites[1];
			
			selectWeaponBtn.GetComponent<Image>().sprite = weaponSprites[1];
			
		}
		else if(mPlayerConroller.weaponState == HeroCtrl.WeaponState.Nothing)
		{
			
			kickBtn.gameObject.SetActive(true);
			throwBtn.gameObject.SetActive(true);
			
			punchBtn.GetComponent<Image>().sprite = movesSprites[4];
			punchBtn.gameObject.SetActive(true);
			kickBtn.GetComponent<Image>().sprite = movesSprites[3];
			
			selectWeaponBtn.GetComponent<Image>().sprite = weaponSprites[0];
			
		}
		
		// The shuriken counter follows the throw button's visibility as set by the branch above.
		surrikenCounter.transform.parent.gameObject.SetActive(throwBtn.gameObject.activeSelf);
		
		if(mPlayerConroller.maxSurrikenContains <= 0 && GameConstants.currentLevel < 2)
		{
			throwBtn.gameObject.SetActive(false);
		}
		
		selectWeaponBtn.gameObject.SetActive(true);
		
	}
	
	public void HideControls()
	{
		
		selectWeaponBtn.gameObject.SetActive(false);
		
		kickBtn.gameObject.SetActive(false);
		throwBtn.gameObject.SetActive(false);
		punchBtn.gameObject.SetActive(false);
		
	}
	
	public void SkikCutScene()
	{
		mSoundManager.PlaySound(0);
		GameObject.FindGameObjectWithTag("CutSceneCamera").GetComponent<CutSceneText>().BackToPlay();
	}
	
	/// <summary>
	/// Records which ammo type was chosen; ShowBuySurrikensArrowsDialog and the rewarded-video
	/// grant both read it. The LevelPaused state lets Escape close this dialog through ResumeLevel.
	/// </summary>
	public void ShowBuySurrikenArrowConfirmationDialog(bool isSurriken)
	{
		mSoundManager.PlaySound(0);
		mSoundManager.PlayMusic(4);
		
		isSurrikenSelected = isSurriken;
		
		transform.GetChild(0).gameObject.SetActive(false);
		
		GameConstants.currentGameState = GameConstants.GameState.LevelPaused;
		currentMeue = GP_Menus.BuyArrowSurriken;
		
		transform.GetChild(1).gameObject.SetActive(true);
		transform.GetChild(1).GetChild((int)currentMeue).gameObject.SetActive(true);
	}
	
	public void WatchVideoToGetSurrikenArrow()
	{
		mSoundManager.PlaySound(0);
		ConsoliPELDERIXUtills.showRewardedVideo();
		isWatchVideoForReward = true;
	}
	
	public void ShowBuySurrikensArrowsDialog()
	{
		if(isSurrikenSelected)
		{
			ShowBuySurrikensDialog();
		}
		else
		{
			ShowBuyArrowsDialog();
		}
	}
	
	private void ShowBuySurrikensDialog()
	{
		mSoundManager.PlaySound(0);
		
		currentMeue = GP_Menus.BuySurriken;
		
		transform.GetChild(0).gameObject.SetActive(false);

		transform.GetChild(1).gameObject.SetActive(true);
		transform.GetChild(1).GetChild((int)currentMeue).gameObject.SetActive(true);
	}
	
	private void ShowBuyArrowsDialog()
	{
		mSoundManager.PlaySound(0);

		currentMeue = GP_Menus.BuyArrow;
		
		transform.GetChild(0).gameObject.SetActive(false);
		
		transform.GetChild(1).gameObject.SetActive(true);
		transform.GetChild(1).GetChild((int)currentMeue).gameObject.SetActive(true);
		
	}
	
	/// <summary>
	/// Quantities 5, 10 and 50 cost 800, 1200 and 2000 coins, and any other value does nothing.
	/// This HUD is passed to the store as the target for its result.
	/// </summary>
	public void BuyArrows(int pItemQuantity)
	{
		
		switch(pItemQuantity)
		{
			
			case 5:
			PELDERIXStore.Instance.BuyItemByCoins(800,this,PELDERIXStore.ItemNameUnlockByCoins.Get5Arrows);
			break;
			
			case 10:
			PELDERIXStore.Instance.BuyItemByCoins(1200,this,PELDERIXStore.ItemNameUnlockByCoins.Get10Arrows);
			break;
			
			case 50:
			PELDERIXStore.Instance.BuyItemByCoins(2000,this,PELDERIXStore.ItemNameUnlockByCoins.Get50Arrows);
			break;
			
		}
		
	}
	
	public void BuySurrikens(int pItemQuantity)
	{
		
		switch(pItemQuantity)
		{
			
			case 5:
			PELDERIXStore.Instance.BuyItemByCoins(800,this,PELDERIXStore.ItemNameUnlockByCoins.Get5Surriken);
			break;
			
			case 10:
			PELDERIXStore.Instance.BuyItemByCoins(1200,this,PELDERIXStore.ItemNameUnlockByCoins.Get10Surriken);
			break;
			
			case 50:
			PELDERIXStore.Instance.BuyItemByCoins(2000,this,PELDERIXStore.ItemNameUnlockByCoins.Get50Surriken);
			break;
			
		}
		
	}
	
	/// <summary>
	/// Only one warning runs at a time. Child 2 is shown with its second child hidden while the
	/// text types out.
	/// </summary>
	public void showWarnningForUser(string pText)
	{
		
		if(!isWarnningDisplayed)
		{
			
			isWarnningDisplayed = true;
			
			transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
			transform.GetChild(2).gameObject.SetActive(true);
			StartCoroutine(StartTextAnimation(pText));
			
		}
		
	}
	
	/// <summary>
	/// After a 1-second pause, types one character every 0.1 seconds with a sound, then holds for
	/// 1.25 seconds. A 10-character text takes about 3.25 seconds of scaled time.
	/// </summary>
	IEnumerator StartTextAnimation(string str)
	{

		cutSceneTxt.text = string.Empty;
		
		yield return new WaitForSeconds(1f);
		
		for(int i = 0;i < str.Length; i++)
		{

			mSoundManager.PlaySound(16);
			cutSceneTxt.text += str[i];
            yield return new WaitForSeconds(0.1f);
			
		}
		
		yield return new WaitForSeconds(1.25f);
		
		transform.GetChild(2).gameObject.SetActive(false);
		
		cutSceneTxt.text = string.Empty;
		
	}

	public void PurchaseCompleted(string sku, bool status, int coinsInHand)
	{
		
	}
	
	/// <summary>
	/// A failed purchase leaves the dialog open. A successful one adds the bought amount to the
	/// current count, re-enables the attack button and resumes play.
	/// </summary>
	public void BuyItemSuccess(PELDERIXStore.ItemNameUnlockByCoins itemName, bool status,int coinsInHand )
	{
		if(status)
		{
			switch(itemName)
			{
				
				case PELDERIXStore.ItemNameUnlockByCoins.Get5Arrows:
				mPlayerConroller.maxArrowContains += 5;
				punchBtn.interactable = true;
				ResumeLevel();
				break;
				
				case PELDERIXStore.ItemNameUnlockByCoins.Get10Arrows:
				mPlayerConroller.maxArrowContains += 10;
				punchBtn.interactable = true;
				ResumeLevel();
				break;
				
				case PELDERIXStore.ItemNameUnlockByCoins.Get50Arrows:
				mPlayerConroller.maxArrowContains += 50;
				punchBtn.interactable = true;
				ResumeLevel();
				break;
				
				case PELDERIXStore.ItemNameUnlockByCoins.Get5Surriken:
				mPlayerConroller.maxSurrikenContains += 5;
				punchBtn.interactable = true;
				ResumeLevel();
				break;
				
				case PELDERIXStore.ItemNameUnlockByCoins.Get10Surriken:
				mPlayerConroller.maxSurrikenContains += 10;
				punchBtn.interactable = true;
				ResumeLevel();
				break;
				
				case PELDERIXStore.ItemNameUnlockByCoins.Get50Surriken:
				mPlayerConroller.maxSurrikenContains += 50;
				punchBtn.interactable = true;
				ResumeLevel();
				break;
			}
		}
		
	}
	
	public void ShowLevelReward(bool status,int reward, int coinsInHand)
	{
	
	}

	/// <summary>
	/// Grants the same reward as the ad event. showRewardedVideo clears the flag before granting,
	/// so the reward is granted once even if both paths run.
	/// </summary>
	public void ShowVideoReward(int pCoinsInHand)
	{
		if(isWatchVideoForReward)
		{
			showRewardedVideo();
		}
	}
	
	/// <summary>
	/// Picks the challenge from the level that offered it (levels 1, 4 and 7 give challenges 0, 1
	/// and 2), then sets currentLevel to 0 before loading.
	/// </summary>
	public void AcceptChallenge()
	{
		
		mSoundManager.PlaySound(0);
		
		GameConstants.isDungeonModeActivated = true;
		
		if(GameConstants.currentLevel == 1)
		{
			GameConstants.currentDungeonLevel = 0;
		}
		else if(GameConstants.currentLevel == 4)
		{
			GameConstants.currentDungeonLevel = 1;
		}
		else if(GameConstants.currentLevel == 7)
		{
			GameConstants.currentDungeonLevel = 2;
		}
		
		GameConstants.currentLevel = 0;
		
		SceneManager.LoadSceneAsync(GameConstants.LOADING_SCREEN);
		
	}
	
	/// <summary>
	/// Closes only the challenge offer and leaves the completed panel beneath it open.
	/// </summary>
	public void RejectChallenge()
	{
		
		mSoundManager.PlaySound(0);
		
		transform.GetChild(1).GetChild((int)GP_Menus.Challenge).gameObject.SetActive(false);
		
	}
	
}
