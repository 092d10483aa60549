// What a level holds (guards, waves, civilians, door, rings, weapons, player, effects).
using UnityEngine;
using Xunit;

public class ActorTests : LevelPlay
{
	/// <summary>
	/// Looks up the EnemyAI on "GuardN" under the current level root each time it is called, so
	/// Guard(1) at level 0 reads "Level0(Clone)/Guard1" and still finds the guard after a new
	/// PlayLevel.
	/// </summary>
	EnemyAI Guard(int i) { return Get<EnemyAI>(L("Guard" + i)); }
	/// <summary>
	/// Builds a harness "touch" command between two objects. Both paths get the level prefix, so it
	/// only works for objects inside the spawned level; free-standing clones such as "Arrow(Clone)"
	/// are written out by hand instead.
	/// </summary>
	string Touch(string a, string b) { return "touch " + L(a) + " " + L(b); }

	/// <summary>
	/// On level 0 each guard starts in its own pose: Guard1 talking, Guard2 sitting, Guard0
	/// walking. Guard0 must cover more than one unit in the first second.
	/// </summary>
	[Fact]
	public void GuardsStandOrPatrolSpotChaseAndTheirWeaponHurtsThePlayer()
	{
		PlayLevel(0);
		Assert.Equal("talking", Get<Animation>(L("Guard1")).playing);
		Assert.StartsWith("sitting0", Get<Animation>(L("Guard2")).playing);
		Vector3 from = Get(L("Guard0")).transform.position;
		Run("wait 1");
		Assert.True(Vector3.Distance(from, Get(L("Guard0")).transform.position) > 1);
		Assert.Equal("walking", Get<Animation>(L("Guard0")).playing);

		// Putting the Ninja at (14, 0, 37.5) is enough for Guard1 to start tracking within 0.1 s
		// of waiting. The next 3.2 s let it close in.
		Run("place " + L("Ninja") + " 14 0 37.5", "wait 0.1");
		Assert.True(Guard(1).isStartTracking);
		Run("wait 3.2");
		Assert.True(Guard(1).isReached);
		// Guard1 must stop about two units from the Ninja: 1.9 to 2.1 allows for the last frame's
		// overshoot.
		Assert.InRange(Vector3.Distance(Get(L("Guard1")).transform.position, Get(L("Ninja")).transform.position), 1.9f, 2.1f);
		Run(Touch("Guard1/Weapon", "Ninja"));
		// One touch of Guard1's weapon takes 10 of the hero's 100 health.
		Assert.Equal(90, Hero.currentHealth);
		// The Ninja steps into Guard2's view at x 18 and back out to the origin. After 0.5 s
		// Guard2 must be patrolling again and no longer tracking.
		Run("place " + L("Ninja") + " 18 0 37.5", "wait 0.1", "place " + L("Ninja") + " 0 0 0", "wait 0.5");
		Assert.True(Guard(2).isPatrolling && !Guard(2).isStartTracking);
		// With no waypoints left, the same spot-and-leave sequence must leave Guard2 idling
		// instead of walking a route.
		Guard(2).patrolWayPoints = new Transform[0];
		Run("place " + L("Ninja") + " 18 0 37.5", "wait 0.1", "place " + L("Ninja") + " 0 0 0", "wait 0.5");
		Assert.Equal("idle", Get<Animation>(L("Guard2")).playing);
	}

	/// <summary>
	/// GotHit(30) on a 100-health guard leaves 70, and the health bar's z scale follows as 70 / 100
	/// = 0.7 within three decimals. The next hit of 100 overkills, so the check that the died
	/// counter is exactly 1 shows a death is counted once.
	/// </summary>
	[Fact]
	public void GuardHitsShowTheBarAndBloodDefendSometimesAndDeathIsCounted()
	{
		PlayLevel(0);
		Guard(1).GotHit(30, false, false);
		Assert.Equal(70, Guard(1).currentHealth);
		Assert.Equal(0.7f, Get(L("Guard1/HealthBar(Clone)/Bar")).transform.localScale.z, 3);
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		Guard(1).GotHit(100, false, false);
		Assert.True(Guard(1).isDied && !Get<BoxCollider>(L("Guard1")).enabled);
		Assert.Equal(1, GameConstants.EnemyDiedCounter);
		Run("wait 1.3");
		// 1.3 s after death the guard's map arrow is hidden and its NavMeshAgent is off.
		Assert.False(Active(L("Guard1/MapArrow")) || Get<NavMeshAgent>(L("Guard1")).enabled);

		// Ten blows of 5 with the first flag set. The range 55 to 95 accepts any number of landed
		// blows from 1 (100 − 5) to 9 (100 − 45), so some but not all must get through.
		for (int i = 0; i < 10; i++) Guard(2).GotHit(5, true, false);
		Assert.InRange(Guard(2).currentHealth, 55, 95);
	}

	[Fact]
	public void AGuardThatFailsTheLevelWhenCaughtFailsItInSlowMotion()
	{
		// On level 1 being seen at (14, 0, 38) drops time scale to 0.1 and sets isTrackedByEnemy.
		// The state stays GamePlay at first and turns to LevelFailed after another 5.1 s of
		// waiting.
		PlayLevel(1);
		Run("place " + L("Ninja") + " 14 0 38", "wait 0.1");
		Assert.Equal(0.1f, Time.timeScale);
		Assert.True(GameConstants.isTrackedByEnemy);
		Assert.Equal(GameConstants.GameState.GamePlay, State);
		Run("wait 5.1");
		Assert.Equal(GameConstants.GameState.LevelFailed, State);
	}

	[Fact]
	public void EnemyWavesSendOneGuardAtATimeAndCompleteWhenAllAreDead()
	{
		// Level 9 is the wave level. After the cut scene is skipped only Guard0 is always
		// tracking, and the level has no Civillions group. Guard1 joins 9.1 s later while Guard2
		// still waits.
		PlayLevel(9);
		Run("tap HUD SkikCutScene");
		Assert.True(Guard(0).isAlwaysTracking && !Guard(1).isAlwaysTracking);
		Assert.Null(GameObject.Find("Civillions"));
		Run("wait 9.1");
		Assert.True(Guard(1).isAlwaysTracking && !Guard(2).isAlwaysTracking);
		// Hits of 1000 kill all three guards at once. The level completes within the following 8.1
		// s.
		for (int i = 0; i < 3; i++) Guard(i).GotHit(1000, false, false);
		Run("wait 8.1");
		Assert.Equal(GameConstants.GameState.LevelCompleted, State);
	}

	[Fact]
	public void CiviliansPatrolAreTerrifiedAndThePriestGivesAShieldOnce()
	{
		// On level 4 the civilian walks towards smaller x during its first second.
		PlayLevel(4);
		Vector3 from = Get(L("Civillions/Civilian")).transform.position;
		Run("wait 1");
		Assert.True(Get(L("Civillions/Civilian")).transform.position.x < from.x);
		// The Path object is moved to (0, 0, 10) before the Ninja touches the civilian. The
		// terrified animation and the "terrifiedVO1" voice-over must start within 0.05 s.
		Run("place " + L("Civillions/Path") + " 0 0 10", Touch("Ninja", "Civillions/Civilian"), "wait 0.05");
		Assert.Equal("terrified", Get<Animation>(L("Civillions/Civilian")).playing);
		Assert.Equal("terrifiedVO1", Get<SoundManager>("SoundManager").VoiceOverAudioSource.clip.name);

		// Touching the priest spawns ShieldEffect at once. The shield flag and the Ninja's Shield
		// child turn on by 2.1 s, and the priest is removed 2 s after that.
		Run(Touch("Ninja", "Civillions/Priest"));
		Assert.NotNull(GameObject.Find("ShieldEffect(Clone)"));
		Run("wait 2.1");
		Assert.True(GameConstants.isShieldVisible && Active(L("Ninja/Shield")));
		Run("wait 2");
		Assert.Null(GameObject.Find("Priest"));
		Assert.True(Get(L("Civillions/Civilian")).transform.position.z > -4.5f);
	}

	[Fact]
	public void ThePrisonerLeavesWhenItsDoorOpensAndAWeaponKillsACivilianOnce()
	{
		PlayLevel(4);
		// On level 4 the door opens when touched. The prisoner must be running within 0.1 s and
		// gone within the next 3.5 s.
		Run("place " + L("Civillions") + " 0 0 -10", Touch("Ninja", "Civillions/Door"), "wait 0.1");
		Assert.Equal("run", Get<Animation>(L("Civillions/Prisoner")).playing);
		Run("wait 3.5");
		Assert.Null(GameObject.Find("Prisoner"));

		// An Arrow spawned at (-4, 0, -5) hits the civilian, and the civilian's showDiedCivilion
		// is also tapped. The asserts check one civilian death, no enemy arrow kill and that the
		// arrow was destroyed. After 20.1 s the body plays a death animation and its Rigidbody is
		// kinematic.
		Run(Touch("Ninja", "Civillions/Civilian"), "spawn Arrow -4 0 -5", "touch " + L("Civillions/Civilian") + " Arrow(Clone)", "tap " + L("Civillions/Civilian") + " showDiedCivilion");
		Assert.True(Get<CivillionAI>(L("Civillions/Civilian")).isDied);
		Assert.Equal(1, GameConstants.CivillionDiedCounter);
		Assert.Null(GameObject.Find("Arrow(Clone)"));
		Assert.Equal(0, GameConstants.EnemyDiedByArrowCounter);
		Run("wait 20.1");
		Assert.StartsWith("death0", Get<Animation>(L("Civillions/Civilian")).playing);
		Assert.True(Get<Rigidbody>(L("Civillions/Civilian")).isKinematic);
	}

	[Fact]
	public void DoorOpensOnlyWithTheKey()
	{
		// On level 0 touching the door changes nothing: it stays shut and its BoxCollider stays
		// on.
		PlayLevel(0);
		Run(Touch("Ninja", "Civillions/Door"));
		Assert.False(Get<Door>(L("Civillions/Door")).isGateOpen);
		Assert.True(Get<BoxCollider>(L("Civillions/Door")).enabled);

		PlayLevel(4);
		// On level 4 the door opens after 0.6 s of play. Opening turns its y rotation to 90°,
		// turns off its collider and plays closedDoorSound.
		Run("wait 0.6", Touch("Ninja", "Civillions/Door"), "wait 0.05");
		Assert.True(Get<Door>(L("Civillions/Door")).isGateOpen);
		Assert.False(Get<BoxCollider>(L("Civillions/Door")).enabled);
		Assert.Equal(90f, Get(L("Civillions/Door")).transform.localEulerAngles.y, 2);
		Assert.Equal("closedDoorSound", Get<SoundManager>("SoundManager").SoundAudioSource.clip.name);
	}

	[Fact]
	public void RingKeepsTheLevelWhileTheTargetCanBeReachedElseFailsIt()
	{
		// With one arrow kill, level 1's ring keeps the LevelObjective state, and the ring remains
		// to be touched again. With the died counter at 3 the same ring fails the level and
		// removes itself.
		PlayLevel(1);
		GameConstants.EnemyDiedByArrowCounter = 1;
		Run(Touch("Ninja", "Ring"));
		Assert.Equal(GameConstants.GameState.LevelObjective, State);
		GameConstants.EnemyDiedCounter = 3;
		Run(Touch("Ninja", "Ring"));
		Assert.Equal(GameConstants.GameState.LevelFailed, State);
		Assert.Null(GameObject.Find("Ring"));

		// At 4 kills level 3's ring, and at 2 plain kills level 2's ring, only keep the objective.
		// Their targets are in the theory below.
		PlayLevel(3);
		GameConstants.EnemyDiedCounter = 4;
		Run(Touch("Ninja", "Ring"));
		Assert.Equal(GameConstants.GameState.LevelObjective, State);

		PlayLevel(2);
		GameConstants.EnemyDiedCounter = 2;
		Run(Touch("Ninja", "Ring"));
		Assert.Equal(GameConstants.GameState.LevelObjective, State);
	}

	/// <summary>
	/// Each row gives the counters that complete one level's ring: arrow kills, shuriken kills and
	/// plain kills. Level 4's ring completes with all of them at zero.
	/// </summary>
	[Theory]
	[InlineData(1, 2, 0, 0)]
	[InlineData(2, 0, 1, 0)]
	[InlineData(3, 0, 0, 5)]
	[InlineData(4, 0, 0, 0)]
	[InlineData(5, 4, 0, 0)]
	[InlineData(6, 10, 0, 0)]
	public void EachLevelsRingCompletesAtItsTarget(int index, int arrowKills, int surrikenKills, int kills)
	{
		PlayLevel(index);
		GameConstants.EnemyDiedByArrowCounter = arrowKills;
		GameConstants.EnemyDiedBySurrikenCounter = surrikenKills;
		GameConstants.EnemyDiedCounter = kills;
		Run(Touch("Ninja", "Ring"));
		Assert.Equal(GameConstants.GameState.LevelCompleted, State);
	}

	[Fact]
	public void LevelSevenFirstRingRaisesTheAmmoAndHandsOnToTheSecond()
	{
		// Level 7's first ring removes itself, activates Ring2 and raises ammo to 10 arrows and 20
		// shurikens without ending the level. Ring2 only completes once the died counter is 17.
		PlayLevel(7);
		Run(Touch("Ninja", "Ring"));
		Assert.True(Active(L("Ring2")));
		Assert.Null(GameObject.Find("Ring"));
		Assert.Equal(10, Hero.maxArrowContains);
		Assert.Equal(20, Hero.maxSurrikenContains);
		Assert.Equal(GameConstants.GameState.LevelObjective, State);
		Run(Touch("Ninja", "Ring2"));
		Assert.Equal(GameConstants.GameState.LevelObjective, State);
		GameConstants.EnemyDiedCounter = 17;
		Run(Touch("Ninja", "Ring2"));
		Assert.Equal(GameConstants.GameState.LevelCompleted, State);
	}

	[Fact]
	public void LevelEightRingRunsTheEndSequenceThenCompletes()
	{
		// Level 8's ring hides its renderer and collider and starts the gate and chest-lid
		// animations. By 2.1 s the gate animation is off and the treasure shown while play goes
		// on. About 13 s later the level completes, with the Next button not interactable.
		PlayLevel(8);
		Run(Touch("Ninja", "Ring"));
		Assert.False(Get<MeshRenderer>(L("Ring")).enabled || Get<SphereCollider>(L("Ring")).enabled);
		Assert.True(Get<Animation>(L("Ring/Gate")).enabled && Get<Animator>(L("Ring/Chest/Lid")).enabled);
		Run("wait 2.1");
		Assert.False(Get<Animation>(L("Ring/Gate")).enabled);
		Assert.True(Active(L("Ring/Treasure")));
		Assert.Equal(GameConstants.GameState.GamePlay, State);
		Run("wait 13");
		Assert.Equal(GameConstants.GameState.LevelCompleted, State);
		Assert.False(Get<UnityEngine.UI.Button>("HUD/Panels/LevelCompleted/Next").interactable);
	}

	[Fact]
	public void ThrownWeaponsHitWithTheBoostAndShieldedGuardsRefuseArrows()
	{
		// With boostFactore 25 one shuriken takes Guard1 from 100 to 38, a hit of 62, and counts
		// no kill. A second one kills it and counts once.
		PlayLevel(3);
		GameConstants.boostFactore = 25;
		Run("tap HUD SkikCutScene", "spawn Surriken", "touch " + L("Guard1") + " Surriken(Clone)");
		Assert.Equal(38, Guard(1).currentHealth);
		Assert.Equal(0, GameConstants.EnemyDiedBySurrikenCounter);
		Run("spawn Surriken", "touch " + L("Guard1") + " Surriken(Clone)");
		Assert.Equal(1, GameConstants.EnemyDiedBySurrikenCounter);
		// Guard2 takes no damage from the arrow and the HUD warning shows, with no arrow kill
		// counted. Guard0 dies from one arrow and counts one.
		Run("spawn Arrow", "touch " + L("Guard2") + " Arrow(Clone)");
		Assert.Equal(100, Guard(2).currentHealth);
		Assert.True(Active("HUD/Warning"));
		Assert.Equal(0, GameConstants.EnemyDiedByArrowCounter);
		Run("spawn Arrow", "touch " + L("Guard0") + " Arrow(Clone)");
		Assert.True(Guard(0).isDied);
		Assert.Equal(1, GameConstants.EnemyDiedByArrowCounter);
	}

	[Fact]
	public void ShieldShowsForTheShieldTime()
	{
		// After showShieldOnPlayer the shield is still up at 119 s and gone by 120.1 s.
		PlayLevel(0);
		Run("tap " + L("Ninja") + " showShieldOnPlayer", "wait 119");
		Assert.True(GameConstants.isShieldVisible && Active(L("Ninja/Shield")));
		Run("wait 1.1");
		Assert.False(GameConstants.isShieldVisible || Active(L("Ninja/Shield")));
	}

	[Fact]
	public void ThrownWeaponsFlyUntilTheyHitAndEffectsEndOnTheirTimers()
	{
		PlayLevel(0);
		// Within 0.1 s the arrow has flown towards +z with its follow camera on, and the shuriken
		// towards −x.
		Run("spawn Arrow 0 1 0", "spawn Surriken 0 1 0", "spawn Blood", "wait 0.1");
		Assert.True(Active("Arrow(Clone)/ArrowCamera"));
		Assert.True(Get("Arrow(Clone)").transform.position.z > 0 && Get("Surriken(Clone)").transform.position.x < 0);
		// After the arrow touches the door, its z velocity must stay the same over the next 0.1 s.
		Run("wait 0.2", "touch Arrow(Clone) " + L("Civillions/Door"));
		Vector3 v = Get<Rigidbody>("Arrow(Clone)").velocity;
		Run("wait 0.1");
		Assert.Equal(v.z, Get<Rigidbody>("Arrow(Clone)").velocity.z);
		// 0.8 s after the hit the arrow camera is off. The spawned Blood still exists here and is
		// gone one second later.
		Run("wait 0.7");
		Assert.False(Active("Arrow(Clone)/ArrowCamera"));
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		Run("wait 1");
		Assert.Null(GameObject.Find("Blood(Clone)"));
		// The sword trail's time must sit near 0.1 s.
		Assert.InRange(Get<TrailRenderer>(L("Ninja/SwordTrail")).time, 0.05f, 0.15f);
		Run("wait 8");
		Assert.Null(GameObject.Find("Arrow(Clone)"));

		// Mouse X of 2 turns the camera to 30° yaw. Mouse Y of 10 gives a pitch of 300°, which is
		// −60° written in the 0 to 360 range that localEulerAngles reports.
		Run("axis Mouse X 2", "axis Mouse Y 10");
		Assert.Equal(30f, Get("MainCamera").transform.localEulerAngles.y, 2);
		Assert.Equal(300f, Get("MainCamera").transform.localEulerAngles.x, 2);
	}
}
