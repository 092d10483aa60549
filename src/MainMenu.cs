/*
 * Drives the main menu scene: a title panel, a character view where the ninja skin, sword and
 * extras are chosen, and a level grid reached from it. Ownership of ninjas, extras, swords and the
 * highest unlocked level lives in PlayerPrefs and is mirrored into static GameConstants fields,
 * which Loading and LevelLoader read once LevelSelected opens a level. Coin and real-money
 * purchases go through the PELDERIXStore singleton, which reports back through BuyItemSuccess and
 * PurchaseCompleted. setGameAndMenuStates recomputes GameConstants.boostFactore and runs after
 * each extra or sword change.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MainMenu : MonoBehaviour, IGSSStore {

		public Text coinsTxt;
		public Text objTxt;
		public Image lvlIndexImage;
		/// <summary>
		/// Parent of the level buttons, where child i is level i. Each button has a highlight child
		/// and a lock child at the indices GameConstants names.
		/// </summary>
		public GameObject Levels;
		private bool[] levelsStatus;
		/// <summary>
		/// One button serves two purposes: it unlocks all levels in the level grid and all ninjas
		/// in the character view. UnlockAllNinjasOrLevels chooses between them by isLevelSelection.
		/// </summary>
		public GameObject unlockAllLevels;
		public GameObject removeAdsBtn;
		public GameObject inAppSheet;
		SoundManager mSoundManager;
		public Sprite[] lvelIndexImgSprites;
		public CanvasGroup canvasGrp;
		public Image menuTopBar;
		public Sprite[] menuTopBarSprite;
		/// <summary>
		/// Cloth textures indexed by character and applied to the shared ninjaClothMaterial, so
		/// there must be one per entry of GameConstants.characterUnlocked.
		/// </summary>
		public Texture[] ninjaCloth;
		public Material ninjaClothMaterial;
		/// <summary>
		/// Index 0 is the character view and index 1 is the level grid; the code keeps only one of
		/// them active.
		/// </summary>
		public GameObject[] centerMenu;
		/// <summary>
		/// Child 0 is the ninja model, which carries the Animator and the claw and mask meshes.
		/// Child 1 is shown only during the priest intro.
		/// </summary>
		public GameObject ninjaLive;
		public GameObject lockButton;
		/// <summary>
		/// Child i is the model of sword i. The unlock scan never looks child 0 up in PlayerPrefs.
		/// </summary>
		public GameObject ninjaSwords;
		public Light mainLight;
		/// <summary>
		/// Where the ninja model stood at Start; StopNinjaAnimation snaps it back here.
		/// </summary>
		private Vector3 ninjaInitialPosition;
		/// <summary>
		/// Set by the first LevelScreen that shows the priest intro and cleared by EndPriestRole.
		/// While it is set, Back does nothing.
		/// </summary>
		private bool isPriestRoleStarting;
		/// <summary>
		/// Sword index awaiting a coin purchase. BuySwordFromStore sets it, and BuyItemSuccess
		/// reads it when Sword is reported.
		/// </summary>
		private int swordToBuy;
		// Use this for initialization
		void Start () {
				// Child 1 is the title panel. Child 4 holds the character view and level grid, 5
				// the weapon store, 6 the claw and mask dialog, 7 the sword dialog and 8 the
				// priest intro.
				transform.GetChild (1).gameObject.SetActive (true);
				GameConstants.currentLevel = 0;
				mSoundManager = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<SoundManager> ();
				mSoundManager.PlayMusic (0);
				levelsStatus = new bool[10];
				levelsStatus [0] = true;
				UpdateCoinsUI (PELDERIXStore.Instance.getCoins ());
				ConsoliPELDERIXUtills.showBanner ();
				// LevelSelected sets this flag when a level starts, so an ad shows when the menu
				// is entered again after playing.
				if (GameConstants.isGamePlayVisited) {
					ConsoliPELDERIXUtills.showAd (1);
				}
				if (ConsoliPELDERIXUtills.areAdsRemoved ()) {
						removeAdsBtn.SetActive (false);
				}

				// Character 0 is always owned, so the fallback loops that search for an owned
				// character always find one. The others load from keys Ninja1, Ninja2 and so on,
				// where 1 means owned.
				GameConstants.characterUnlocked [0] = true;
				for (int i = 1; i < GameConstants.characterUnlocked.Length; i++) {
						GameConstants.characterUnlocked [i] = PlayerPrefs.GetInt ("Ninja" + i, 0) == 1 ? true : false;
				}
				// Copies the coordinates into a new vector for StopNinjaAnimation to restore.
				ninjaInitialPosition = new Vector3 (ninjaLive.transform.GetChild (0).position.x, ninjaLive.transform.GetChild (0).position.y, ninjaLive.transform.GetChild (0).position.z);
				ConsoliPELDERIXUtills.logScreen ("Main Menu");
				// Coming back by the HUD's Level Selection (or Next Level) opens the level view.
				if (GameConstants.isLevelSelection) {
						GameConstants.isLevelSelection = false;
						// Play builds the character view first, so LevelSelected still sees
						// isLevelSelection false and switches to the level grid.
						Play ();
						LevelSelected ();
				}
		}

		/// <summary>
		/// Recomputes GameConstants.boostFactore from scratch. It starts at 1 and adds 20 for the
		/// claw, 15 for the upper mask and 10 for the lower mask when owned, also showing each mesh
		/// and hiding its buy button. With isChangeSwordRequired false, it equips the highest owned
		/// sword through SelectCurrentSword, which calls back here with true. That inner call sets
		/// the final boost, including the sword's 15, 20 or 30. Example: all extras plus sword 3
		/// give 1 + 20 + 15 + 10 + 30 = 76.
		/// </summary>
		private void setGameAndMenuStates (bool isChangeSwordRequired)
		{
				// Saving first writes to disk any PlayerPrefs key set just before the call, as
				// BuyItemSuccess does.
				PlayerPrefs.Save ();
				GameConstants.boostFactore = 1;
				if (PlayerPrefs.GetInt ("NinjaClaw", 0) == 1) {
						GameConstants.isClawExist = true;
						ninjaLive.transform.GetChild (0).Find ("N_Claws").GetComponent<SkinnedMeshRenderer> ().enabled = true;
						transform.GetChild (6).GetChild (0).GetChild (1).gameObject.SetActive (false);
						GameConstants.boostFactore += 20;
				}
				if (PlayerPrefs.GetInt ("NinjaUpMask", 0) == 1) {
						GameConstants.isUpMaskExist = true;
						ninjaLive.transform.GetChild (0).Find ("N_Hood").GetComponent<SkinnedMeshRenderer> ().enabled = true;
						transform.GetChild (6).GetChild (0).GetChild (2).gameObject.SetActive (false);
						GameConstants.boostFactore += 15;
				}
				if (PlayerPrefs.GetInt ("NinjaDownMash", 0) == 1) {
						GameConstants.isDownMaskExist = true;
						ninjaLive.transform.GetChild (0).Find ("N_Bandage").GetComponent<SkinnedMeshRenderer> ().enabled = true;
						transform.GetChild (6).GetChild (0).GetChild (3).gameObject.SetActive (false);
						GameConstants.boostFactore += 10;
				}
				// The scan runs from the highest sword down, so the first owned sword found is the
				// one equipped.
				bool alreadyProceed = false;
				for (int i=ninjaSwords.transform.childCount-1; i>=1; i--) {
						if (PlayerPrefs.GetInt ("NinjaSword" + i, 0) == 1) {
								GameConstants.swordUnlocked [i] = true;
								transform.GetChild (7).GetChild (0).GetChild (i).GetChild (2).gameObject.SetActive (false);
								if (!alreadyProceed && !isChangeSwordRequired) {
										alreadyProceed = true;
										GameConstants.currentSword = i;
										SelectCurrentSword (GameConstants.currentSword);
								}

						}
				}
				// Sword 0, or any sword above 3, adds nothing.
				if (isChangeSwordRequired) {
						if (GameConstants.currentSword == 3) {
								GameConstants.boostFactore += 30;
						} else if (GameConstants.currentSword == 2) {
								GameConstants.boostFactore += 20;
						} else if (GameConstants.currentSword == 1) {
								GameConstants.boostFactore += 15;
						} 
				}
		}

		/// <summary>
		/// Opens the store's coin-purchase dialog and passes this menu to it. currentItem carries
		/// the level, character or sword index, or -1 when there is none.
		/// </summary>
		private void showConfirmationDialog (PELDERIXStore.ItemNameUnlockByCoins pItemName, int currentItem)
		{
				PELDERIXStore.Instance.showConfirmationDialog (0, this, pItemName, null, currentItem);
				ConsoliPELDERIXUtills.logScreen ("Store:ConfirmationItem:" + pItemName.ToString ());
		}

		public void OpenStore ()
		{
				ConsoliPELDERIXUtills.logScreen ("Store Menu");
				mSoundManager.PlaySound (0);
				PELDERIXStore.Instance.showStore (this);
		}

		/// <summary>
		/// Entry from the title panel: it builds the character view and preselects the highest
		/// unlocked level.
		/// </summary>
		public void Play ()
		{
				mSoundManager.PlaySound (0);
				LevelScreen ();
				GameConstants.currentLevel = GameConstants.unlockedLevel;
				ConsoliPELDERIXUtills.logScreen ("Play BTN"); 
		}

		/// <summary>
		/// Shows the character view. It hides the title panel, refreshes the level grid, resolves
		/// an owned character, applies its cloth and equips the best owned sword through
		/// setGameAndMenuStates(false). Back also calls it to leave the level grid.
		/// </summary>
		public void LevelScreen ()
		{
				// First time only. The flag is written at once so the intro does not repeat, and
				// isPriestRoleStarting holds Back until EndPriestRole.
				if (PlayerPrefs.GetInt ("PriestIntroduced", 0) == 0) {
						isPriestRoleStarting = true;
						PlayerPrefs.SetInt ("PriestIntroduced", 1);
						transform.GetChild (8).gameObject.SetActive (true);
						ninjaLive.transform.GetChild (1).gameObject.SetActive (true);
				}
				ConsoliPELDERIXUtills.hideBanner ();
				checkLevelStatus ();
				menuTopBar.sprite = menuTopBarSprite [0];
				// If the previewed character is locked, fall back to the highest-index owned one.
				if (!GameConstants.characterUnlocked [GameConstants.currentCharacter]) {
						for (int i=GameConstants.characterUnlocked.Length-1; i>=0; i--) {
								if (GameConstants.characterUnlocked [i]) {
										GameConstants.currentCharacter = i;
										break;
								}
						}
				}
				// In the character view the shared unlock button offers all ninjas, so it stays
				// visible only while some character is locked.
				if (!isLevelSelection) {
						int unlockedCharCont = 0;
						for (int i=0; i<GameConstants.characterUnlocked.Length; i++) {
								if (GameConstants.characterUnlocked [i]) {
										unlockedCharCont++;
								}
						}
						if (unlockedCharCont == GameConstants.characterUnlocked.Length) {
							unlockAllLevels.SetActive (false);
						} else {
							unlockAllLevels.SetActive (true);
						}
				} 
				ninjaClothMaterial.mainTexture = ninjaCloth [GameConstants.currentCharacter];
				// After the fallback above the current character is owned, so the lock button is
				// hidden.
				lockButton.SetActive (false);
				centerMenu [1].SetActive (false);
				centerMenu [0].SetActive (true);
				transform.GetChild (1).gameObject.SetActive (false);
				transform.GetChild (4).gameObject.SetActive (true);
				// Waits 1.85 seconds before the ninja's first move.
				StartCoroutine (StartNinjaAnimation ());
				setGameAndMenuStates (false);
				ConsoliPELDERIXUtills.logScreen ("Character Selection Menu"); 
		}
	
		IEnumerator StartNinjaAnimation ()
		{
				yield return new WaitForSeconds (1.85f);
				showNinjaLiveAnimation ();
		}

		/// <summary>
		/// Result of a real-money purchase. Only the remove-ads SKU changes state here. For any SKU
		/// and any status, the coin label shows coinsInHand. The first store window found is then
		/// destroyed, checked in the order store, confirmation dialog, buy-coins dialog, so one
		/// window closes per call.
		/// </summary>
		public void PurchaseCompleted (string sku, bool status, int coinsInHand)
		{
				if (status && sku == ConsoliAds.Instance.bundleIdentifier + ".removeads") {
						ConsoliPELDERIXUtills.removeAds ();
						PlayerPrefs.Save ();
						if (removeAdsBtn != null) {
								removeAdsBtn.SetActive (false);
						}
				}
				UpdateCoinsUI (coinsInHand);
				ConsoliPELDERIXUtills.logScreen ("Store:PurchaseSuccess:ItemName:" + sku);
				if (GameObject.Find ("PELDERIXStore(Clone)")) {
						Destroy (GameObject.Find ("PELDERIXStore(Clone)"));
				} else if (GameObject.Find ("PELDERIXConfirmationDialog(Clone)")) {
						Destroy (GameObject.Find ("PELDERIXConfirmationDialog(Clone)"));
				} else if (GameObject.Find ("PELDERIXBuyCoinsDialog(Clone)")) {
						Destroy (GameObject.Find ("PELDERIXBuyCoinsDialog(Clone)"));
				} 
		}

		/// <summary>
		/// Result of a coin purchase. On success each item is persisted and the UI refreshed. On
		/// failure only the log entry is written.
		/// </summary>
		public void BuyItemSuccess (PELDERIXStore.ItemNameUnlockByCoins itemName, bool status, int coinsInHand)
		{
				if (status) {
						if (itemName == PELDERIXStore.ItemNameUnlockByCoins.Levels) {
								// 9 is the highest level index checked anywhere in this menu, so
								// this opens every level.
								GameConstants.unlockedLevel = 9;
								PlayerPrefs.SetInt ("unlockedLevel_ep", GameConstants.unlockedLevel);
								PlayerPrefs.Save ();
								checkLevelStatus ();
						} else if (itemName == PELDERIXStore.ItemNameUnlockByCoins.SingleLevel) {
								// A single-level purchase unlocks unlockedLevel + 1, the one level
								// setLevelAsCurrent offers for coins.
								GameConstants.unlockedLevel = GameConstants.unlockedLevel + 1;
								PlayerPrefs.SetInt ("unlockedLevel_ep", GameConstants.unlockedLevel);
								PlayerPrefs.Save ();
								checkLevelStatus ();
						} else if (itemName == PELDERIXStore.ItemNameUnlockByCoins.Ninjas) {
								// Unlocks every character except 0, which is already owned. The
								// previewed character is now owned too, so lockButton hides.
								for (int i=1; i<GameConstants.characterUnlocked.Length; i++) {
										PlayerPrefs.SetInt ("Ninja" + i, 1);
										GameConstants.characterUnlocked [i] = true;
										lockButton.SetActive (false);
								}
								unlockAllLevels.SetActive (false);
								PlayerPrefs.Save ();
						} else if (itemName == PELDERIXStore.ItemNameUnlockByCoins.SingleNinja) {
								PlayerPrefs.SetInt ("Ninja" + GameConstants.currentCharacter, 1);
								GameConstants.characterUnlocked [GameConstants.currentCharacter] = true;
								lockButton.SetActive (false);
								// Same count as in LevelScreen: the unlock-all button stays while
								// some character is still locked.
								int unlockedCharCont = 0;
								for (int i=0; i<GameConstants.characterUnlocked.Length; i++) {
										if (GameConstants.characterUnlocked [i]) {
												unlockedCharCont++;
										}
								}
								if (unlockedCharCont == GameConstants.characterUnlocked.Length) {
										unlockAllLevels.SetActive (false);
								} else {
										unlockAllLevels.SetActive (true);
								}
								PlayerPrefs.Save ();
						} else if (itemName == PELDERIXStore.ItemNameUnlockByCoins.Claw) {
								PlayerPrefs.SetInt ("NinjaClaw", 1);
								// setGameAndMenuStates saves the key set above, shows the item and
								// hides its buy button. The dialog is then closed; the two masks
								// below follow the same steps.
								setGameAndMenuStates (true);
								transform.GetChild (6).gameObject.SetActive (false);
						} else if (itemName == PELDERIXStore.ItemNameUnlockByCoins.UpMask) {
								PlayerPrefs.SetInt ("NinjaUpMask", 1);
								setGameAndMenuStates (true);
								transform.GetChild (6).gameObject.SetActive (false);
						} else if (itemName == PELDERIXStore.ItemNameUnlockByCoins.DownMask) {
								PlayerPrefs.SetInt ("NinjaDownMash", 1);
								setGameAndMenuStates (true);
								transform.GetChild (6).gameObject.SetActive (false);
						} else if (itemName == PELDERIXStore.ItemNameUnlockByCoins.Sword) {
								// The sword index comes from swordToBuy, which BuySwordFromStore
								// set before opening the dialog.
								PlayerPrefs.SetInt ("NinjaSword" + swordToBuy, 1);
								// SelectCurrentSword equips the sword. Through
								// setGameAndMenuStates, it also saves the key and hides the
								// sword's lock.
								SelectCurrentSword (swordToBuy);
								transform.GetChild (7).gameObject.SetActive (false);
						} 
						UpdateCoinsUI (coinsInHand);
				} 
				ConsoliPELDERIXUtills.logScreen ("Store:InternalPurchaseSuccess:ItemName:" + itemName.ToString ());
		}

		public void ShowVideoReward (int pCoinsInHand)
		{
				ConsoliPELDERIXUtills.logScreen ("RewardedVideoWatched");
				UpdateCoinsUI (pCoinsInHand);
		}

		private void UpdateCoinsUI (int coins)
		{
				coinsTxt.text = coins + "";
		}

		/// <summary>
		/// Reloads the highest unlocked level from the key unlockedLevel_ep, falling back to the
		/// value in memory, makes it current and unlocks buttons 0 through it. Buttons above it
		/// keep whatever lock state they already had. Example: unlockedLevel 3 clears locks and
		/// highlights on levels 0 to 3, then highlights 3 and shows its objective text and index
		/// sprite.
		/// </summary>
		private void checkLevelStatus ()
		{
				GameConstants.unlockedLevel = PlayerPrefs.GetInt ("unlockedLevel_ep", GameConstants.unlockedLevel);
				GameConstants.currentLevel = GameConstants.unlockedLevel;
				for (int i=0; i<=GameConstants.unlockedLevel; i++) {
						Levels.transform.GetChild (i).GetChild (GameConstants.Level_Highlight_Child_Index).gameObject.SetActive (false);
						Levels.transform.GetChild (i).GetChild (GameConstants.Level_Lock_Child_Index).gameObject.SetActive (false);
				}
				// Here the shared button means unlock-all-levels, so it hides once level 9 is
				// open. LevelScreen then sets it again for the character view.
				if (GameConstants.unlockedLevel >= 9) {
					unlockAllLevels.SetActive (false);
				} else {
					unlockAllLevels.SetActive (true);
				}
				Levels.transform.GetChild (GameConstants.unlockedLevel).GetChild (GameConstants.Level_Highlight_Child_Index).gameObject.SetActive (true);
				objTxt.text = GameConstants.objectiveTexts [GameConstants.unlockedLevel];
				lvlIndexImage.sprite = lvelIndexImgSprites [GameConstants.unlockedLevel];
		}

		/// <summary>
		/// Two-step button. In the character view it switches to the level grid. In the level grid
		/// it starts currentLevel if that level is unlocked: it stores the gameplay scene in
		/// currentScene and opens the loading scene, which then loads currentScene.
		/// </summary>
		public void LevelSelected ()
		{
				mSoundManager.PlaySound (0);
				if (isLevelSelection) {
						if (GameConstants.currentLevel <= GameConstants.unlockedLevel) {
								ninjaClothMaterial.mainTexture = ninjaCloth [GameConstants.currentCharacter];
								// Clearing dungeon mode makes LevelLoader take the prefab from the
								// normal levels array.
								GameConstants.isDungeonModeActivated = false;
								GameConstants.currentDungeonLevel = 0;
								// Makes the next menu Start show an ad.
								GameConstants.isGamePlayVisited = true;
								GameConstants.currentScene = GameConstants.GAMEPLAY_SCREEN;
								SceneManager.LoadScene (GameConstants.LOADING_SCREEN);
								ConsoliPELDERIXUtills.logScreen ("E1:Lvl:" + GameConstants.currentLevel);
						}
				} else {
						isLevelSelection = true;
						if (GameConstants.unlockedLevel >= 9) {
								unlockAllLevels.SetActive (false);
						} else {
								unlockAllLevels.SetActive (true);
						}
						// Same fallback as LevelScreen, in case a locked character was left
						// previewed.
						if (!GameConstants.characterUnlocked [GameConstants.currentCharacter]) {
								for (int i=GameConstants.characterUnlocked.Length-1; i>=0; i--) {
										if (GameConstants.characterUnlocked [i]) {
												GameConstants.currentCharacter = i;
												break;
										}
								}
						}
						menuTopBar.sprite = menuTopBarSprite [1];
						centerMenu [0].SetActive (false);
						// isLevelSelection is true at this point, so the level grid is shown.
						centerMenu [1].SetActive (isLevelSelection);

						ConsoliPELDERIXUtills.logScreen ("Level Selection Menu");
				}
		}

		public void ShowLevelReward (bool status, int reward, int coinsInHand)
		{
				if (status) {
						UpdateCoinsUI (coinsInHand);
				}
		}

		public void RateUs ()
		{
				ConsoliPELDERIXUtills.logScreen ("RateUS Selected");
				mSoundManager.PlaySound (0);
				Application.OpenURL ("market://details?id=" + GameConstants.Game_Package_Name);
		}

		public void PrivacyPolicy ()
		{
				ConsoliPELDERIXUtills.logScreen ("PrivacyPolicy Selected");
				mSoundManager.PlaySound (0);
				Application.OpenURL (GameConstants.Game_PrivacyPolicy_URL);
		}
		
		public void MoreGames ()
		{
				ConsoliPELDERIXUtills.logScreen ("MoreGame Selected");
				mSoundManager.PlaySound (0);
				Application.OpenURL (ConsoliAds.Instance.MoreFunURL ());
		}

		public void RemoveAds ()
		{
				ConsoliPELDERIXUtills.logScreen ("InApp:RemoveAds Selected");
				mSoundManager.PlaySound (0);
				PELDERIXStore.Instance.PurchaseItem (ConsoliAds.Instance.bundleIdentifier + ".removeads", inAppSheet, removeAdsBtn);
		}

		public void UnlockAllNinjasOrLevels ()
		{
				mSoundManager.PlaySound (0);
				if (isLevelSelection) {
						showConfirmationDialog (PELDERIXStore.ItemNameUnlockByCoins.Levels, -1);
				}else{
						showConfirmationDialog (PELDERIXStore.ItemNameUnlockByCoins.Ninjas, -1);
				}
		}

		/// <summary>
		/// Level button handler. An unlocked level becomes current, and the highlight moves to it
		/// from the old level. The level just past the highest unlocked one opens a coin purchase,
		/// and any higher level is ignored. Example: with unlockedLevel 2, tapping 1 selects it, 3
		/// offers it for coins and 5 does nothing.
		/// </summary>
		public void setLevelAsCurrent (int selectedLvl)
		{
				mSoundManager.PlaySound (0);
				GameConstants.unlockedLevel = PlayerPrefs.GetInt ("unlockedLevel_ep", GameConstants.unlockedLevel);
				if (selectedLvl <= GameConstants.unlockedLevel) {
						Levels.transform.GetChild (GameConstants.currentLevel).GetChild (GameConstants.Level_Highlight_Child_Index).gameObject.SetActive (false);
						GameConstants.currentLevel = selectedLvl;
						objTxt.text = GameConstants.objectiveTexts [GameConstants.currentLevel];
						lvlIndexImage.sprite = lvelIndexImgSprites [GameConstants.currentLevel];
						Levels.transform.GetChild (GameConstants.currentLevel).GetChild (GameConstants.Level_Highlight_Child_Index).gameObject.SetActive (true);
				} else if (selectedLvl == GameConstants.unlockedLevel + 1) {
						showConfirmationDialog (PELDERIXStore.ItemNameUnlockByCoins.SingleLevel, selectedLvl);
				}
		}

		/// <summary>
		/// Escape also calls this through Update. It does nothing during the priest intro.
		/// Otherwise it closes one open store window. With no window open, it steps from the level
		/// grid to the character view, or from the character view to the title panel. On the title
		/// panel it shows the exit ad.
		/// </summary>
		public void Back ()
		{
				if (isPriestRoleStarting) {
						return;
				}
				if (GameObject.Find ("PELDERIXStore(Clone)")) {
						Destroy (GameObject.Find ("PELDERIXStore(Clone)"));
				} else if (GameObject.Find ("PELDERIXConfirmationDialog(Clone)")) {
						Destroy (GameObject.Find ("PELDERIXConfirmationDialog(Clone)"));
				} else if (GameObject.Find ("PELDERIXBuyCoinsDialog(Clone)")) {
						Destroy (GameObject.Find ("PELDERIXBuyCoinsDialog(Clone)"));
				} else if (transform.GetChild (4).gameObject.activeSelf) {
						mSoundManager.PlaySound (0);
						if (isLevelSelection) {
								isLevelSelection = false;
								LevelScreen ();
						} else {
								transform.GetChild (4).gameObject.SetActive (false);
								transform.GetChild (1).gameObject.SetActive (true);
						}
						ConsoliPELDERIXUtills.showBanner ();
				} else {
						ConsoliPELDERIXUtills.showExitAd ();
				}
		}

		public void UnlockNinja ()
		{
				// BuyItemSuccess unlocks whichever character is current when success is reported.
				showConfirmationDialog (PELDERIXStore.ItemNameUnlockByCoins.SingleNinja, GameConstants.currentCharacter);
		}

		/// <summary>
		/// Moves the preview forward and wraps with modulo; with four characters, 3 goes to 0. A
		/// locked character still shows its cloth, with lockButton visible, and may stay current
		/// until LevelScreen or LevelSelected falls back.
		/// </summary>
		public void showNextNinjaCharacter ()
		{
				GameConstants.currentCharacter++;
				GameConstants.currentCharacter %= GameConstants.characterUnlocked.Length;
				showNinjaLiveAnimation ();
				if (GameConstants.characterUnlocked [GameConstants.currentCharacter]) {
						lockButton.SetActive (false);
						ninjaClothMaterial.mainTexture = ninjaCloth [GameConstants.currentCharacter];
				} else {
						lockButton.SetActive (true);
						ninjaClothMaterial.mainTexture = ninjaCloth [GameConstants.currentCharacter];
				}
		}

		/// <summary>
		/// Mirror of showNextNinjaCharacter, wrapping from 0 to the last index.
		/// </summary>
		public void showPreviousNinjaCharacter ()
		{
				GameConstants.currentCharacter--;
				if (GameConstants.currentCharacter < 0) {
						GameConstants.currentCharacter = GameConstants.characterUnlocked.Length - 1;
				}
				showNinjaLiveAnimation ();
				if (GameConstants.characterUnlocked [GameConstants.currentCharacter]) {
						lockButton.SetActive (false);
						ninjaClothMaterial.mainTexture = ninjaCloth [GameConstants.currentCharacter];
				} else {
						lockButton.SetActive (true);
						ninjaClothMaterial.mainTexture = ninjaCloth [GameConstants.currentCharacter];
				}
		}

		/// <summary>
		/// Fires MoveNext and sets one random attack flag. An odd draw picks a leg hit, and each
		/// leg hit comes exactly a quarter of the time. Otherwise a sword hit plays: SwordHit01
		/// takes 6666 of 20000 draws, about a third of sword hits, and the rest are split evenly
		/// between 02 and 03.
		/// </summary>
		private void showNinjaLiveAnimation ()
		{
				ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("MoveNext");
				if (UnityEngine.Random.Range (0, 10000) % 2 == 1) {
						if (UnityEngine.Random.Range (0, 10000) % 2 == 1) {
								ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isLegHit01", true);
						} else {
								ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isLegHit02", true);
						}
				} else {
						if (UnityEngine.Random.Range (0, 20000) % 3 == 2) {
								ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isSwordHit01", true);
						} else if (UnityEngine.Random.Range (0, 10000) % 2 == 1) {
								ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isSwordHit02", true);
						} else {
								ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isSwordHit03", true);
						}
				}
				StartCoroutine (StopNinjaAnimation (0.25f));
		}

		/// <summary>
		/// Sets isCrouch without scheduling a reset; the flag clears only when a later
		/// StopNinjaAnimation runs.
		/// </summary>
		public void showNinjaLiveCrouchAnimation ()
		{
				ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("MoveNext");
				ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isCrouch", true);
		}

		
		/// <summary>
		/// Ends the first-time intro, which lets Back work again, and hides the priest model and
		/// overlay.
		/// </summary>
		public void EndPriestRole(){
				isPriestRoleStarting = false;
				showNinjaLiveAnimation ();
				ninjaLive.transform.GetChild (1).gameObject.SetActive (false);
				transform.GetChild (8).gameObject.SetActive (false);
		}

		/// <summary>
		/// After delayTime it clears every attack and crouch flag and puts the ninja back at its
		/// recorded position. After a second delayTime it resets the position once more.
		/// </summary>
		IEnumerator StopNinjaAnimation (float delayTime)
		{
				yield return new WaitForSeconds (delayTime);
				ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isCrouch", false);
				ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isSwordHit01", false);
				ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isSwordHit02", false);
				ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isSwordHit03", false);
				ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isLegHit01", false);
				ninjaLive.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isLegHit02", false);
				ninjaLive.transform.GetChild (0).position = ninjaInitialPosition;
				yield return new WaitForSeconds (delayTime);
				ninjaLive.transform.GetChild (0).position = ninjaInitialPosition;
	
		}

		public void ShowWeaponStore ()
		{
				mSoundManager.PlaySound (0);
				transform.GetChild (5).gameObject.SetActive (true);
		}

		public void CloseActiveDialog (GameObject pCurrentDialog)
		{
				mSoundManager.PlaySound (0);
				pCurrentDialog.SetActive (false);
		}

		/// <summary>
		/// Replaces the weapon store with the claw and mask dialog.
		/// </summary>
		public void OpenClawAndMaskBuyDialog (GameObject pCurrentDialog)
		{
				CloseActiveDialog (pCurrentDialog);
				transform.GetChild (6).gameObject.SetActive (true);
		}

		/// <summary>
		/// Replaces the weapon store with the sword dialog.
		/// </summary>
		public void OpenSwordBuyDialog (GameObject pCurrentDialog)
		{
				CloseActiveDialog (pCurrentDialog);
				transform.GetChild (7).gameObject.SetActive (true);
		}

		/// <summary>
		/// Equips a sword by showing its model, closes the sword dialog and recomputes the boost
		/// for it.
		/// </summary>
		public void SelectCurrentSword (int pCurrentSword)
		{
				mSoundManager.PlaySound (0);
				GameConstants.currentSword = pCurrentSword;
				activeNinjaSword (pCurrentSword);
				transform.GetChild (7).gameObject.SetActive (false);
				setGameAndMenuStates (true);
		}

		public void BuySwordFromStore (int pCurrentSword)
		{
				swordToBuy = pCurrentSword;
				// BuyExtraWeaponFromStore takes the store item's number: Sword (18) here, and Claw
				// (15), UpMask (16) or DownMask (17) from the claw and mask buttons; any other value
				// does nothing.
				BuyExtraWeaponFromStore ((int)PELDERIXStore.ItemNameUnlockByCoins.Sword);
		}

		public void BuyExtraWeaponFromStore (int pCurrentWeapon)
		{
				mSoundManager.PlaySound (0);
				if (pCurrentWeapon == (int)PELDERIXStore.ItemNameUnlockByCoins.Sword) {
						// Only the sword passes an item index, swordToBuy; the claw and masks pass
						// -1.
						showConfirmationDialog (PELDERIXStore.ItemNameUnlockByCoins.Sword, swordToBuy);
				} else if (pCurrentWeapon == (int)PELDERIXStore.ItemNameUnlockByCoins.UpMask) {
						showConfirmationDialog (PELDERIXStore.ItemNameUnlockByCoins.UpMask,-1);
				} else if (pCurrentWeapon == (int)PELDERIXStore.ItemNameUnlockByCoins.DownMask) {
						showConfirmationDialog (PELDERIXStore.ItemNameUnlockByCoins.DownMask,-1);
				} else if (pCurrentWeapon == (int)PELDERIXStore.ItemNameUnlockByCoins.Claw) {
						showConfirmationDialog (PELDERIXStore.ItemNameUnlockByCoins.Claw, -1);
				}
		}

		/// <summary>
		/// Hides every sword model, then shows child pSwordID.
		/// </summary>
		private void activeNinjaSword (int pSwordID)
		{
				foreach (Transform swordItem in ninjaSwords.transform) {
						swordItem.gameObject.SetActive (false);
				}
				ninjaSwords.transform.GetChild (pSwordID).gameObject.SetActive (true);
		}

		void Update ()
		{
				// On Android, Unity reports the system back button as Escape.
				if (Input.GetKeyDown (KeyCode.Escape))
						Back ();
		}




		/// <summary>
		/// True while the level grid replaces the character view. LevelSelected sets it and Back
		/// clears it. It is separate from the static GameConstants.isLevelSelection, which only
		/// Start reads and clears.
		/// </summary>
		public bool isLevelSelection = false;

}
