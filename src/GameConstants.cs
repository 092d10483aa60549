/*
 * Holds game-wide static settings and progress that scripts read and write directly, without
 * needing an instance. currentGameState acts as the shared switch: guard Update and attack loops
 * run only during GamePlay, and guards and the wave controller set it to LevelFailed or
 * LevelCompleted. Alongside it sit the current selections (level, character, sword, vehicle),
 * unlock tables, end-of-level counters that guards increment on death, scene names, and the text
 * shown for objectives, cut scenes and dungeon mode.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {
    public enum GameState
    {
        GamePlay,
        LevelCompleted,
        LevelFailed,
        LevelPaused,
        LevelObjective
    }

    public static int boostFactore = 0;
    public static bool isDungeonModeActivated = false;
    public static int currentDungeonLevel = 0;
    public static bool isShieldVisible = false;
    public static bool isClawExist = false;
	public static bool isUpMaskExist = false;
	public static bool isDownMaskExist = false;
    public static bool isTrackedByEnemy = false;
    public static bool isGamePlayVisited = false;
    public static int currentSword = 0;
	public static int currentCharacter = 0;
	public static int currentLevel = 0;
	public static int currentEpisode = 0;
	public static int currentVehicle = 0;
	public const int Total_Levels_In_Game = 9;
	// Child indices on a level button: its lock and its highlight.
	public const int Level_Lock_Child_Index = 1;
	public const int Level_Highlight_Child_Index = 2;
    
    /// <summary>
    /// One entry per dungeon level; three are defined.
    /// </summary>
    public static string[] dungeonTxts = new string[3] {
        "The best way to survive is to kill them all.",
        "The best way to survive is to kill all guards and Gladiators.",
        "The best way to survive is to kill them all."
    };

	/// <summary>
	/// Ten objective lines, one per entry of the cut scene table below.
	/// </summary>
	public static string[] objectiveTexts = new string[10]{"You're inside the Castle now! Kill the gate keepers and collect the arrows."
	,"Kill the captain guards with bow & arrow and collect the surrikens."
	,"Takeout the other captain guards with surriken and collect the more arrows and surrikens."
	,"Collect the prison cell keys. Eliminate the 5 guards on the way."
	,"Help  the prisoners escape from jail. "
	,"Takeout 4 captain guards and collect the Spell book."
	,"Kill the captain guards guarding the castle from the towers."
	,"Kill King's personal gurads and collects the Treasure-Chest's key."
	,"Find and collect the Treasure-Chest"
	,"Accept the final challenge, and kill all of guards and Gladiators."};
	
	/// <summary>
	/// Each row holds up to three cut scene lines; an empty string means that slot has no text.
	/// </summary>
	public static string[,] cutSceneTexts = new string[10,3]{
		{"You're inside the caslt now! Move ahead and find your targets."
			,"These are the castle guards, you should kill them all."
			,"Warning! He is the captain guard, Use bow to kill him. Hint: Stay away from his sight."},
		{"Now, Use bow & arrow to kill captain guards and stay away from them."
			,"Don't move ahead before killing him. Otherwise he'll see you."
			,"Kill him before you move forward."},
		{"Kill him with surrikens and go upstairs!"
			,"Be aware! He'll catch you. So, Find another way to go up. "
			,"Kill him with surrikens!"},
		{"Kill any 5 guards and collect the lockup key from secret chamber of castle."
			,"" //No CutScene text
			,""},
		{"Kill everyone who come into your way to Escape the prisoners. Good Luck!"
			,"" //No CutScene text
			,""},
		{"","",""},
		{"","",""},
		{"","",""},
		{"","",""},
		{"Kill all of them and get the treasure chest. Best of Luck!"
			,""
			,""}
	};
	
	public static string[] cutSceneDungeonTexts = new string[1]{"Kill all of them and get free coins. Best of Luck!"};
									
	// End Level Variables
	public static int CivillionDiedCounter = 0;
	/// <summary>
	/// Incremented by each guard when its health reaches zero.
	/// </summary>
	public static int EnemyDiedCounter = 0;
	public static int EnemyDiedByArrowCounter = 0;
	public static int EnemyDiedBySurrikenCounter = 0;
	public static int TotalEnemyCounter = 0;
									
	public static bool isLevelSelection = false;

    public const string MAIN_SCREEN = "MainMenu";
    public static string currentScene = MAIN_SCREEN;
    public const string GAMEPLAY_SCREEN = "Mec_CharSys_01";
    public const string LOADING_SCREEN = "Loading";    

    /// <summary>
    /// Starts in GamePlay, so guards act as soon as a scene loads unless something changes it
    /// first.
    /// </summary>
    public static GameState currentGameState = GameState.GamePlay;

    // Game shield time
    public const float Shield_Time = 120f;			// In Seconds    

    // Characters Lock/ Unlock Info
    public static bool[] characterUnlocked = new bool[5] { true, false, false, false, false };
	public static bool[] swordUnlocked = new bool[4] { true, false, false, false};
	public static int unlockedLevel = 0;
    
    public const string Game_PrivacyPolicy_URL = "http://studio.example/privacy-policy/";

    // Game Package Name
    public const string Game_Package_Name = "com.example.survival.fight.ninja.warrior.hero";
}
