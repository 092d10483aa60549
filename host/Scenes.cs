// The scenes in build order, built in code as the scene files would hold them: the components with
// their inspector values, children in the order the scripts index them, tags, and blank placeholders
// (sprites, textures, sound clips) where the art is missing.
using System;
using System.Collections.Generic;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder creates its scene's root objects from nothing and fills the script fields the way
/// those scripts read them; prefabs collects every object passed through Prefab during the current
/// build.
/// </summary>
public static class Scenes
{
	/// <summary>The loaded scene's prefabs, by name, for the host's spawn command.</summary>
	public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// Registration order is the build order, so Splash is index 0, the scene Host.Start loads
	/// first; the next three take their names from GameConstants rather than literals.
	/// </summary>
	public static void Register()
	{
		Add("Splash", Splash);
		Add(GameConstants.MAIN_SCREEN, MainMenu);
		Add(GameConstants.LOADING_SCREEN, Loading);
		Add(GameConstants.GAMEPLAY_SCREEN, Gameplay);
		Add("HUB", () => Obj("HUB", null, typeof(HUB)));
		Add("ObjectiveIndicators", Indicators);
		Add("PluginExample", () => { Obj("exampleScript", null, typeof(exampleScript)); Obj("UI_Back", null, typeof(UI_Back)); });
	}

	/// <summary>
	/// Clearing prefabs before every build keeps only the loading scene's entries, so a spawn
	/// naming a prefab from an earlier scene throws KeyNotFoundException.
	/// </summary>
	static void Add(string name, Action build)
	{
		Engine.RegisterScene(name, () => { prefabs.Clear(); build(); });
	}

	// ------------------------------------------------------------------ helpers
	static GameObject Obj(string name, GameObject parent, params Type[] types)
	{
		// The constructor adds each listed component as the object is created; an empty list
		// leaves only the Transform.
		GameObject go = new GameObject(name, types);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			// Zeroing localPosition after parenting puts the child at its parent's origin;
			// builders that need a world position set it afterwards with At.
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}
	static GameObject UI(string name, GameObject parent, params Type[] types)
	{
		// RectTransform always comes first, ahead of the caller's types, so UI("Background", root)
		// yields an object whose only component is a RectTransform.
		Type[] all = new Type[types.Length + 1];
		all[0] = typeof(RectTransform);
		types.CopyTo(all, 1);
		return Obj(name, parent, all);
	}
	/// <summary>
	/// Off, At and Tag each set one property and return the same object, so they nest around Obj
	/// and UI calls in any order.
	/// </summary>
	static GameObject Off(GameObject go) { go.SetActive(false); return go; }
	static GameObject At(GameObject go, float x, float y, float z) { go.transform.position = new Vector3(x, y, z); return go; }
	static GameObject Tag(GameObject go, string tag) { go.tag = tag; return go; }
	/// <summary>
	/// The dictionary keeps the object passed in, under its name, and a later prefab with the same
	/// name replaces the entry; the caller gets whatever MakePrefab returns.
	/// </summary>
	static GameObject Prefab(GameObject go) { prefabs[go.name] = go; return Engine.MakePrefab(go); }
	static T Get<T>(GameObject go) where T : class { return go.GetComponent<T>(); }
	static Text Label(string name, GameObject parent) { return Get<Text>(UI(name, parent, typeof(Text))); }
	static Button Btn(string name, GameObject parent) { return Get<Button>(UI(name, parent, typeof(Button), typeof(Image))); }
	static Sprite[] Sprites(string name, int count)
	{
		Sprite[] all = new Sprite[count];
		// Names run from name0 to name(count-1): Sprites("topBar", 2) gives topBar0 and topBar1,
		// and a count of 0 gives an empty array.
		for (int i = 0; i < count; i++) all[i] = new Sprite { name = name + i };
		return all;
	}

	// ------------------------------------------------------------------ 0: Splash, and what it keeps
	static void Splash()
	{
		Obj("GameSplash", null, typeof(GameSplash));

		// The tag is what HeroCtrl.Start searches for with FindGameObjectWithTag to reach this
		// SoundManager.
		GameObject sound = Tag(Obj("SoundManager", null, typeof(SoundManager)), "SoundManager");
		SoundManager sm = Get<SoundManager>(sound);
		// Every public field is filled by its type: an AudioClip field gets a 0.5 s clip named
		// after the field, a clip array gets two clips suffixed 0 and 1, and each AudioSource
		// field gets its own new AudioSource on this object; fields of other types keep their
		// defaults.
		foreach (FieldInfo f in typeof(SoundManager).GetFields())
		{
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sm, new AudioClip(f.Name, 0.5f));
			if (f.FieldType == typeof(AudioClip[])) f.SetValue(sm, new[] { new AudioClip(f.Name + "0", 0.5f), new AudioClip(f.Name + "1", 0.5f) });
			if (f.FieldType == typeof(AudioSource)) f.SetValue(sm, sound.AddComponent<AudioSource>());
		}

		PELDERIXStore store = Get<PELDERIXStore>(Obj("PELDERIXStore", null, typeof(PELDERIXStore)));
		// The store object and its menu prefab share the name PELDERIXStore; the prefabs entry
		// under that name is the menu.
		GameObject menu = Prefab(UI("PELDERIXStore", null, typeof(PELDERIXStoreListener)));
		PELDERIXStoreListener listener = Get<PELDERIXStoreListener>(menu);
		listener.inAppSheet = Off(UI("InAppSheet", menu));
		listener.removeAdsBtn = UI("removeads", menu, typeof(Button));
		UI("coins2000", menu, typeof(Button));
		store.storeMenu = menu;

		GameObject confirm = Prefab(UI("PELDERIXConfirmationDialog", null, typeof(PELDERIXConfirmationDialog)));
		// Title and Message sit two levels down, at Panel/Content/Title and Panel/Content/Message
		// under the dialog.
		GameObject content = UI("Content", UI("Panel", confirm));
		UI("Title", content, typeof(Text));
		UI("Message", content, typeof(Text));
		store.confirmationDialog = confirm;
		store.limitedCoinsDialog = Prefab(UI("PELDERIXBuyCoinsDialog", null, typeof(PELDERIXLimitedCoinsDialog)));

		Obj("ConsoliAds", null, typeof(ConsoliAds));
	}

	// ------------------------------------------------------------------ 1: MainMenu
	static void MainMenu()
	{
		GameObject root = UI("MainMenu", null, typeof(MainMenu), typeof(CanvasGroup));
		MainMenu mm = Get<MainMenu>(root);
		// canvasGrp points at the CanvasGroup added to the root itself.
		mm.canvasGrp = Get<CanvasGroup>(root);

		UI("Background", root);
		GameObject main = UI("MainScreen", root);
		// These five buttons are reachable only by path, such as MainMenu/MainScreen/Play;
		// RemoveAds is the one MainScreen button kept in a field.
		foreach (string b in new[] { "Play", "Store", "RateUs", "PrivacyPolicy", "MoreGames" }) Btn(b, main);
		mm.removeAdsBtn = Btn("RemoveAds", main).gameObject;
		mm.menuTopBar = Get<Image>(UI("TopBar", root, typeof(Image)));
		mm.menuTopBarSprite = Sprites("topBar", 2);
		mm.coinsTxt = Label("CoinsText", UI("Coins", root));

		// SelectionScreen starts hidden while its CharacterView child stays active and LevelView
		// is hidden, so opening the screen shows characters first.
		GameObject selection = Off(UI("SelectionScreen", root));
		GameObject characters = UI("CharacterView", selection);
		Btn("Next", characters);
		Btn("Previous", characters);
		mm.lockButton = Off(Btn("LockButton", characters).gameObject);
		GameObject levelView = Off(UI("LevelView", selection));
		// centerMenu index 0 is the character view and index 1 the level view.
		mm.centerMenu = new[] { characters, levelView };
		mm.objTxt = Label("Objective", levelView);
		mm.lvlIndexImage = Get<Image>(UI("LevelIndex", levelView, typeof(Image)));
		// Ten levelIndex sprites pair with the ten level buttons below and the ten story levels
		// Gameplay builds.
		mm.lvelIndexImgSprites = Sprites("levelIndex", 10);
		mm.Levels = UI("Levels", levelView);
		// Each level button holds Number, Lock and Highlight in that child order, with Highlight
		// hidden.
		for (int i = 0; i < 10; i++)
		{
			GameObject level = Btn("Level" + i, mm.Levels).gameObject;
			UI("Number", level);
			UI("Lock", level);
			Off(UI("Highlight", level));
		}
		mm.unlockAllLevels = Btn("UnlockAll", selection).gameObject;

		GameObject weaponStore = Off(UI("WeaponStore", root));
		Btn("ClawAndMask", weaponStore);
		Btn("Swords", weaponStore);
		// The dialog starts hidden but its Panel is active, so showing the dialog shows the
		// panel's Title, ClawLock, HoodLock and BandageLock.
		GameObject clawPanel = UI("Panel", Off(UI("ClawMaskDialog", root)));
		foreach (string item in new[] { "Title", "ClawLock", "HoodLock", "BandageLock" }) UI(item, clawPanel);
		GameObject swordPanel = UI("Panel", Off(UI("SwordDialog", root)));
		UI("Title", swordPanel);
		// Sword buttons are numbered from 1, Sword1 to Sword3, unlike the model's Sword0 to Sword3
		// below.
		for (int i = 1; i <= 3; i++)
		{
			GameObject sword = Btn("Sword" + i, swordPanel).gameObject;
			UI("Icon", sword);
			UI("Price", sword);
			UI("Lock", sword);
		}
		GameObject priestIntro = Off(UI("PriestIntro", root));
		UI("Background1", priestIntro);
		Off(UI("Background2", priestIntro));

		// The in-app sheet is its own root, not a child of MainMenu, and starts hidden.
		mm.inAppSheet = Off(UI("InAppSheet", null));
		mm.mainLight = Get<Light>(Obj("Light", null, typeof(Light)));
		mm.ninjaCloth = new Texture[5];
		for (int i = 0; i < 5; i++) mm.ninjaCloth[i] = new Texture { name = "cloth" + i };
		mm.ninjaClothMaterial = new Material { name = "ninjaCloth" };

		mm.ninjaLive = Obj("NinjaLive", null);
		GameObject ninja = Obj("MenuNinja", mm.ninjaLive, typeof(Animator));
		// The claw, hood and bandage parts all start with their renderers disabled.
		foreach (string part in new[] { "N_Claws", "N_Hood", "N_Bandage" })
			Get<SkinnedMeshRenderer>(Obj(part, ninja, typeof(SkinnedMeshRenderer))).enabled = false;
		mm.ninjaSwords = Obj("Swords", ninja);
		for (int i = 0; i < 4; i++)
		{
			GameObject sword = Obj("Sword" + i, mm.ninjaSwords);
			// Only Sword0 starts active; Sword1 to Sword3 are hidden.
			if (i > 0) Off(sword);
		}
		// The priest starts hidden six units left of NinjaLive, already set to the walking clip,
		// with both prayer children hidden and its target at NinjaLive's origin.
		GameObject priest = Off(At(Obj("Priest", mm.ninjaLive, typeof(Animation), typeof(PriestMenuController)), -6, 0, 0));
		Get<Animation>(priest).playing = "walking";
		PriestMenuController pmc = Get<PriestMenuController>(priest);
		pmc.speed = 2;
		pmc.mMainMenu = mm;
		pmc.animations = new[] { Off(Obj("Prayer1", priest)), Off(Obj("Prayer2", priest)) };
		pmc.target = Obj("PriestTarget", mm.ninjaLive).transform;
	}

	// ------------------------------------------------------------------ 2: Loading
	static void Loading()
	{
		GameObject root = UI("Loading", null, typeof(Loading));
		Get<Loading>(root).mStart = UI("Spinner", root).transform;
	}

	// ------------------------------------------------------------------ 3: the gameplay scene
	static void Gameplay()
	{
		// The HUD comes first so Level can hand it to civilians, and the Blood, HealthBar and
		// ShieldEffect prefabs must be registered before Level reads them from prefabs.
		HUD hud = Hud();
		GameObject loader = Obj("LevelLoader", null, typeof(LevelLoader));
		Prefab(Obj("Blood", null, typeof(DisableMe)));
		GameObject bar = Prefab(Obj("HealthBar", null));
		Obj("Bar", bar);
		GameObject shieldEffect = Prefab(Obj("ShieldEffect", null, typeof(DisableMe)));
		Get<DisableMe>(shieldEffect).time = 3;
		Thrown("Arrow", PlayerWeapon.Weapon.Arrow);
		Thrown("Surriken", PlayerWeapon.Weapon.Surriken);
		Obj("MainCamera", null, typeof(MouseLook));

		// Story levels are Level0 to Level9 and challenge levels Challenge0 to Challenge2; a
		// challenge level's index still sets its ammo limits in Level.
		Transform[] levels = new Transform[10], dungeons = new Transform[3];
		for (int i = 0; i < 10; i++) levels[i] = Level("Level" + i, i, false, hud).transform;
		for (int i = 0; i < 3; i++) dungeons[i] = Level("Challenge" + i, i, true, hud).transform;
		LevelLoader ll = Get<LevelLoader>(loader);
		ll.levelsArray = levels;
		ll.dungeonLevelsArray = dungeons;
	}

	static void Thrown(string name, PlayerWeapon.Weapon weapon)
	{
		// A thrown weapon carries the Weapon tag, its own body and box collider, and a hidden
		// ArrowCamera; isSurriken is true only for the Surriken prefab.
		GameObject go = Prefab(Tag(Obj(name, null, typeof(Rigidbody), typeof(BoxCollider), typeof(PlayerWeapon), typeof(DestoryWeapon)), "Weapon"));
		Get<PlayerWeapon>(go).currentWeapon = weapon;
		Get<DestoryWeapon>(go).isSurriken = weapon == PlayerWeapon.Weapon.Surriken;
		Obj("Tip", go);
		Off(Obj("ArrowCamera", go));
	}

	static HUD Hud()
	{
		// HeroCtrl.Start finds this HUD through the HUD tag.
		GameObject root = Tag(UI("HUD", null, typeof(HUD)), "HUD");
		HUD hud = Get<HUD>(root);
		hud.mapCam = Obj("MapCamera", null);
		hud.mapEnv = Obj("MapEnvironment", null);
		hud.gates = Obj("Gates", null);
		hud.externalArea = Obj("ExternalArea", null);

		// The chained assignment stores the Controls object both in hudControls and in the local
		// used as parent below.
		GameObject controls = hud.hudControls = UI("Controls", root);
		hud.showCamBtn = Btn("MapButton", controls);
		hud.weaponSwitchBtn = Btn("WeaponSwitch", controls);
		Off(hud.weaponSwitchBtn.gameObject);
		hud.selectWeaponBtn = Btn("SelectWeapon", controls);
		hud.healthRefillerBtn = Btn("HealthPack", controls);
		hud.healthRefillerBtn.gameObject.AddComponent<Animator>();
		Off(hud.healthRefillerBtn.gameObject);
		hud.climbBtn = Btn("Climb", controls);
		hud.kickBtn = Btn("Kick", controls);
		hud.punchBtn = Btn("Punch", controls);
		hud.throwBtn = Btn("Throw", controls);
		// Both counter labels are named Count, so only their parents tell them apart by path:
		// ArrowCounter/Count and SurrikenCounter/Count.
		hud.arrowCounter = Label("Count", UI("ArrowCounter", controls));
		hud.surrikenCounter = Label("Count", UI("SurrikenCounter", controls));
		hud.leftStick = Get<TouchController>(UI("LeftStick", controls, typeof(TouchController)));
		hud.touchPad = Get<Touchpad>(UI("TouchPad", controls, typeof(Touchpad)));
		hud.playerProfile = UI("PlayerProfile", controls);
		UI("Picture", hud.playerProfile, typeof(Image));
		UI("Health", hud.playerProfile, typeof(Slider));
		hud.enemyProfile = UI("EnemyProfile", controls);
		hud.watchVideoToGetHealthBtn = Btn("WatchVideoForHealth", controls).gameObject;
		hud.watchVideoToGetSurrikenArrowBtn = Btn("WatchVideoForAmmo", controls).gameObject;
		hud.mapCamBtnSprites = Sprites("mapButton", 2);
		hud.weaponSprites = Sprites("weapon", 3);
		hud.movesSprites = Sprites("move", 5);
		hud.playerProfilePics = Sprites("player", 1);
		hud.killingCounters = Sprites("kills", 1);
		hud.enemyProfileProfilePics = Sprites("enemy", 1);

		GameObject panels = hud.subMenus = Off(UI("Panels", root));
		// One hidden panel with DialogAnimation per GP_Menus value from 0 through Store inclusive,
		// each named by its enum member; only LevelCompleted gets a Next button and only
		// LevelObjective gets the objective text and the three-sprite LevelMark.
		for (int i = 0; i <= (int)HUD.GP_Menus.Store; i++)
		{
			GameObject panel = Off(UI(((HUD.GP_Menus)i).ToString(), panels, typeof(DialogAnimation)));
			if (i == (int)HUD.GP_Menus.LevelCompleted) hud.nextLevelBtn = Btn("Next", panel);
			if (i == (int)HUD.GP_Menus.LevelObjective)
			{
				hud.objectiveTxt = Label("Objective", panel);
				Get<LevelAnimation>(UI("LevelMark", panel, typeof(Image), typeof(LevelAnimation))).animations = Sprites("levelMark", 3);
			}
		}

		GameObject warning = Off(UI("Warning", root));
		// The caption text lives at Warning/Caption/Text, and the whole warning starts hidden.
		hud.cutSceneTxt = Label("Text", UI("Caption", warning));
		Btn("Skip", warning);
		return hud;
	}

	/// <summary>
	/// Indexed by story level number; Level7 gets 17 guards, while challenge levels always get 3.
	/// </summary>
	static readonly int[] guardsPerLevel = { 3, 3, 3, 5, 3, 5, 10, 17, 3, 3 };

	/// <summary>A level prefab: the player, the ring, the guards, the civilians behind a door, the cut scene.</summary>
	static GameObject Level(string name, int index, bool challenge, HUD hud)
	{
		GameObject level = Prefab(Obj(name, null));

		GameObject ninja = Tag(Obj("Ninja", level, typeof(HeroCtrl), typeof(BoxCollider), typeof(Rigidbody)), "Player");
		HeroCtrl hero = Get<HeroCtrl>(ninja);
		hero.weapons.bow_Quiver = Off(Obj("Quiver", ninja, typeof(MeshRenderer)));
		Get<MeshRenderer>(hero.weapons.bow_Quiver).enabled = false;
		hero.shield = Off(Obj("Shield", ninja));
		// Arrows are allowed from index 1 and surrikens from index 2, so Level0 and Challenge0
		// start with neither and Challenge1 with arrows only.
		hero.maxArrowContains = index >= 1 ? 5 : 0;
		hero.maxSurrikenContains = index >= 2 ? 5 : 0;
		Get<TrailRenderer>(Obj("SwordTrail", ninja, typeof(TrailRenderer), typeof(TrailEffectManager))).time = 0.3f;
		Tag(Obj("Sword", ninja, typeof(BoxCollider), typeof(PlayerWeapon)), "Weapon").GetComponent<PlayerWeapon>().currentWeapon = PlayerWeapon.Weapon.Sword;

		Ring ring = Get<Ring>(Ring("Ring", level, 30));
		// Only story Level7 gets a second ring, hidden at z = 60, as the first ring's nextRing.
		if (index == 7 && !challenge) ring.nextRing = Off(Ring("Ring2", level, 60));

		GameObject waypoints = Obj("Waypoints", level);
		Transform[] patrol = { At(Obj("P0", waypoints), 20, 0, 10).transform, At(Obj("P1", waypoints), 20, 0, 20).transform };
		int guards = challenge ? 3 : guardsPerLevel[index];
		EnemyAI[] enemies = new EnemyAI[guards];
		for (int i = 0; i < guards; i++)
		{
			// Guards stand in a row at z = 40, four apart from x = 10: Guard0 at 10, Guard2 at 18,
			// Guard16 at 74.
			GameObject guard = Tag(At(Obj("Guard" + i, level, typeof(EnemyAI), typeof(NavMeshAgent), typeof(Animation), typeof(Rigidbody), typeof(BoxCollider)), 10 + 4 * i, 0, 40), "Enemy");
			EnemyAI ai = enemies[i] = Get<EnemyAI>(guard);
			// Even-numbered guards are armed, and their Weapon child is a Sword; odd ones fight
			// with Right_Hand.
			ai.hasWeapon = i % 2 == 0;
			// A standing guard's one waypoint is its post: sent patrolling, it walks back there.
			ai.patrolWayPoints = i == 0 ? patrol : new[] { At(Obj("Post" + i, waypoints), 10 + 4 * i, 0, 40).transform };
			ai.isTalking = i == 1;
			ai.isSitting = i == 2;
			// Every level has at least three guards, so Guard1 and Guard2 exist; Guard1 fails the
			// level on catching the player only in story levels 1 and 2, and Guard2 accepts arrow
			// and surriken hits only in story level 3.
			ai.isLevelFailWhenCaught = i == 1 && (index == 1 || index == 2) && !challenge;
			ai.isArrowAndSurrikenAccepted = i == 2 && index == 3 && !challenge;
			ai.mapArrow = Obj("MapArrow", guard);
			// Both prefabs were added earlier in this Gameplay build; outside it these lookups
			// would throw.
			ai.healthBar = prefabs["HealthBar"];
			ai.bloodParticle = prefabs["Blood"];
			Tag(Obj("Weapon", guard, typeof(BoxCollider), typeof(PlayerWeapon)), "Weapon").GetComponent<PlayerWeapon>().currentWeapon =
				ai.hasWeapon ? PlayerWeapon.Weapon.Sword : PlayerWeapon.Weapon.Right_Hand;
		}

		GameObject people = Obj("Civillions", level);
		GameObject path = Obj("Path", people);
		At(Obj("W0", path), -5, 0, -5);
		At(Obj("W1", path), 5, 0, -5);
		Door door = Get<Door>(At(Obj("Door", people, typeof(BoxCollider), typeof(Door)), 3, 0, -6));
		// Only story level 4 has a keyed door.
		door.isKeyExist = index == 4 && !challenge;
		Transform exit = At(Obj("Exit", people), 3, 0, -2).transform;
		Civilian("Civilian", people, 0, -5, hud, path).isMale = true;
		Civilian("Priest", people, 4, -5, hud, path).isPriest = true;
		// The prisoner stands at z = -8, on the far side of the door at z = -6 from its exit at z
		// = -2.
		CivillionAI prisoner = Civilian("Prisoner", people, 3, -8, hud, path);
		prisoner.isPrisoner = true;
		prisoner.mDoor = door;
		prisoner.mExitPoint = exit;

		// Challenge levels and story Level9 get an EnemyWaveController, which is handed this
		// level's guards.
		GameObject cut = challenge || index == 9 ? Obj("CutScene", level, typeof(EnemyWaveController)) : Obj("CutScene", level);
		if (cut.GetComponent<EnemyWaveController>() != null) Get<EnemyWaveController>(cut).enemies = enemies;
		Animator camera = Get<Animator>(Tag(Obj("CutSceneCamera", cut, typeof(Animator), typeof(CutSceneText)), "CutSceneCamera"));
		// Disabled, the Animator holds its clip time at zero, so enabling it plays the clip from
		// the start; its events reach CutSceneText on the same object.
		camera.enabled = false;
		camera.clip = CutSceneClip(index, challenge);
		return level;
	}

	/// <summary>
	/// The cut-scene camera's clip in place of the missing animation: showText for each of the level's
	/// non-empty captions (the dungeon caption in challenge mode), each once the one before has typed
	/// (1 s, then 0.1 s a letter) and cleared (2.5 s later), then BackToPlay.
	/// </summary>
	static AnimationClip CutSceneClip(int index, bool challenge)
	{
		List<AnimationEvent> events = new List<AnimationEvent>();
		float time = 0;
		// A story level uses its own row of the two-dimensional table; a challenge level uses the
		// shared dungeon list whatever its index.
		int rows = challenge ? GameConstants.cutSceneDungeonTexts.Length : GameConstants.cutSceneTexts.GetLength(1);
		for (int i = 0; i < rows; i++)
		{
			string caption = challenge ? GameConstants.cutSceneDungeonTexts[i] : GameConstants.cutSceneTexts[index, i];
			if (caption == "") continue;
			// intParameter keeps the caption's table position even after skipped empty ones, and
			// each caption moves the next event 4 s plus 0.1 s a letter: captions of 20 and 10
			// letters fire at 0 and 6, and BackToPlay at 11.
			events.Add(new AnimationEvent { time = time, functionName = "showText", intParameter = i });
			time += 4 + caption.Length * 0.1f;
		}
		// With no non-empty captions, BackToPlay sits at time 0 and fires on the first frame after
		// the camera is enabled.
		events.Add(new AnimationEvent { time = time, functionName = "BackToPlay" });
		return new AnimationClip { events = events.ToArray() };
	}

	static GameObject Ring(string name, GameObject level, float z)
	{
		GameObject ring = At(Obj(name, level, typeof(SphereCollider), typeof(MeshRenderer), typeof(Ring)), 0, 0, z);
		// A trigger sphere, so HeroCtrl.OnTriggerEnter receives it and calls the ring's
		// checkNextState.
		Get<SphereCollider>(ring).isTrigger = true;
		Get<Animation>(Obj("Gate", ring, typeof(Animation))).enabled = false;
		// The gate animation and the chest lid animator start disabled, and the treasure hidden.
		Get<Animator>(Obj("Lid", Obj("Chest", ring), typeof(Animator))).enabled = false;
		Off(Obj("Treasure", ring));
		return ring;
	}

	static CivillionAI Civilian(string name, GameObject people, float x, float z, HUD hud, GameObject path)
	{
		// A civilian has a solid box collider and a sphere that is made a trigger just below.
		GameObject go = Tag(At(Obj(name, people, typeof(CivillionAI), typeof(NavMeshAgent), typeof(Animation), typeof(Rigidbody), typeof(BoxCollider), typeof(SphereCollider)), x, 0, z), "Civillion");
		Get<SphereCollider>(go).isTrigger = true;
		CivillionAI ai = Get<CivillionAI>(go);
		// Here patrolWayPoints is the Path transform itself, whose W0 and W1 children every
		// civilian of the level shares.
		ai.patrolWayPoints = path.transform;
		ai.mHUD = hud;
		ai.shieldParticleEffect = prefabs["ShieldEffect"];
		return ai;
	}

	// ------------------------------------------------------------------ 5: the objective-indicator demo
	static void Indicators()
	{
		Manager manager = Get<Manager>(Obj("Manager", null, typeof(Manager)));
		// The two sprites are named onScreen and outOfScreen so shown objects can tell them apart.
		manager.onScreenSprite = new Sprite { name = "onScreen" };
		manager.outOfScreenSprite = new Sprite { name = "outOfScreen" };
		Obj("UI_Back", null, typeof(UI_Back));
	}
}
