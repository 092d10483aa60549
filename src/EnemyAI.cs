/*
 * Drives one guard. It patrols waypoints or holds a pose, notices the player inside rangeDistance,
 * chases with a NavMeshAgent, and strikes from a repeating coroutine once it has stopped beside
 * the player. Update chooses between Track and Patrol from the flags isStartTracking,
 * isAlwaysTracking and isPatrolling. Those flags are also flipped from outside: by GotHit,
 * collisions, another guard's showLevelFailed and the wave controller. Wherever Track, Patrol and
 * DisableNavigation switch the agent off they also make the Rigidbody kinematic, and WalkOrRun
 * turns both back on. Damage arrives through GotHit, which feeds a health bar created on first hit
 * and, on death, counts the kill in GameConstants.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : MonoBehaviour {
	public float patrolSpeed = 2f;
	public float atTargetWaitTime = 3f;
	/// <summary>
	/// Spotting radius. Unless isAlwaysTracking is set, Track drops the chase beyond 1.5 times
	/// this, so with 3 the guard spots the player within 3 and lets go past 4.5.
	/// </summary>
	public float rangeDistance = 3f;
	/// <summary>
	/// Lower bound of the pause between attacks. Start draws one value from here up to 1.5 times
	/// it, so 2 gives this guard a fixed pause somewhere between 2 and 3 seconds.
	/// </summary>
	public float hitDelayTime = 2f;
	public int currentHealth = 100;
	/// <summary>
	/// Start overwrites this with 20 or 10 depending on hasWeapon, so an inspector value does not
	/// survive.
	/// </summary>
	public int currentHittingPower =10;
	
	public bool isAlwaysTracking;
	public bool isAlwaysFollowAfterTracking;
	public bool hasWeapon;
	public bool isLevelFailWhenCaught;
	public bool isDelayedRequired;	
	public bool isArrowAndSurrikenAccepted = false;	
	public bool isTalking = false;
	public bool isSitting = false;	
	public int cureentPictureID = 0;
	/// <summary>
	/// With more than one entry the guard patrols from Start; with one or none it keeps its pose
	/// until something draws it into a chase.
	/// </summary>
	public Transform[] patrolWayPoints;
	public GameObject player;
	
	private NavMeshAgent nav;
	private Animation ani;
	private Rigidbody reg;
	private float chaseTimer;
	private float waitAtTargetTimer;
	private int wayPointIndex;
	public bool isPatrolling;
	public bool isStartTracking;
	public bool isDied;
	public bool isGotHit;
	/// <summary>
	/// True once the guard has come to rest beside the player; the attack loops strike only while
	/// it holds.
	/// </summary>
	public bool isReached;
	public bool isHitting;
	
	public GameObject bloodParticle;
	public GameObject mapArrow;
	/// <summary>
	/// Built once in Start and reused by every pass of the attack loop, so a guard keeps a steady
	/// rhythm.
	/// </summary>
	private WaitForSeconds attackingDelayTime;

	private HeroCtrl mPlayerController;
	/// <summary>
	/// Health at Start, kept as the denominator for the health bar fraction.
	/// </summary>
	private int totalHealth;
	private SoundManager mSoundManager;

	public GameObject healthBar; 
	private bool isGotSuperPower = false;
	private bool isHealthBarAttached = false;

	// Use this for initialization
	void Start () {
		nav = GetComponent<NavMeshAgent>();
		ani = GetComponent<Animation>();
		reg = GetComponent<Rigidbody>();
		mSoundManager = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<SoundManager>();
		totalHealth = currentHealth;

		// A single waypoint is not enough to patrol, so that case falls through to the standing
		// poses.
		if(patrolWayPoints.Length>1){//Patrol
			nav.enabled = true;
			nav.stoppingDistance = 0f;
			isPatrolling = true;
			InitAgent();
		}
		else{
			reg.isKinematic = true;			
			
			if(isTalking)
			{
				ani.CrossFade("talking");
			}
			else if(isSitting)
			{
				// Random.Range with ints excludes the upper bound, so the modulo yields 0 or 1 and
				// the clip is sitting01 or sitting02.
				ani.CrossFade("sitting0" + (Random.Range(0,10000)%2 + 1));
			}
			else
			{
				ani.CrossFade("idle");
			}
		}
		
		attackingDelayTime = new WaitForSeconds(Random.Range(hitDelayTime,hitDelayTime*1.5f));

		if(hasWeapon)
		{
			// Armed guards stop farther away (2.5 against 2) and hit twice as hard.
			currentHittingPower = 20;
            nav.stoppingDistance = 2.5f;
			
			StartCoroutine(HittingToPlayerWithWeapon());
		}
		else
		{
            nav.stoppingDistance = 2f;
			currentHittingPower = 10;
			StartCoroutine(HittingToPlayerWithoutWeapon());
		}

		// An inspector-assigned player leaves mPlayerController empty here; Update fills it on a
		// later frame.
		if (player == null)
		{
			player = GameObject.Find("Ninja");
			if(player != null)
			{
				mPlayerController = player.transform.GetComponent<HeroCtrl>();
			}
		}
		
		if(isAlwaysTracking){
			patrolSpeed = 2f;
			ani.CrossFade("run");
			nav.enabled = true;			
			// Assumes player was found; an always-tracking guard heads straight for it from the
			// first frame.
			nav.destination = player.transform.position;
		}	
	}

	// Update is called once per frame
	void Update () {		
		// While paused, failed or completed, guards freeze their logic; the attack coroutines
		// check the same state on their own.
		if(GameConstants.currentGameState != GameConstants.GameState.GamePlay)
		{
			return;
		}

		// Until the hero controller is found, the guard does nothing, and the frame that finds it
		// is spent on the lookup alone.
		if(mPlayerController == null)
		{
			player = GameObject.Find("Ninja");
			if(player != null)
			{
				mPlayerController = player.transform.GetComponent<HeroCtrl>();
			}
			return;
		}
		
		if(isDied)//If Enemy Died Return from here
		{
			return;
		}
		
		// First sighting only: already-chasing guards skip this so the voice line and run
		// animation are not restarted every frame.
		if(!isDied && !isAlwaysTracking && !isStartTracking && Vector3.Distance(player.transform.position,transform.position) < rangeDistance){
			isPatrolling = false;
			isStartTracking = true;
			
			isReached = false;
			
			if(isAlwaysFollowAfterTracking)
			{
				isAlwaysTracking = true;
			}
			
			if(hasWeapon){
				nav.stoppingDistance = 2.5f;
			}
			else{
                nav.stoppingDistance = 2f;
			}
			mSoundManager.PlayVoiceOverSound(1);
			WalkOrRun(true);
		}
		
		if(isLevelFailWhenCaught)
		{
			if(!isDied && (isStartTracking||isAlwaysTracking))
			{
                GameConstants.isTrackedByEnemy = true;
				StartCoroutine(showLevelFailed());
			}			
		}
	
		// A dead player stops both chasing and patrolling here; the attack loops then reset the
		// flags back to patrol.
		if(!isDied && (isStartTracking||isAlwaysTracking))
		{
			if(!mPlayerController.isDied)
			{
				Track();
			}
		}		
		else if(!isDied && isPatrolling && !mPlayerController.isDied)
		{
			Patrol();
		}
	}
	
	void Track(){
		transform.LookAt(player.transform);
		// navigation setting
		if(isReached)
		{
			// Once standing beside the player, the guard either gives up (beyond 1.5 times range)
			// or, beyond plain range, clears isReached so the next frame takes the chase branch.
			if(!isAlwaysTracking && Vector3.Distance(player.transform.position,transform.position) > rangeDistance*1.5f){
				isStartTracking = false;
				isReached = false;
				isPatrolling = true;
				Debug.Log("Patrol:" + isPatrolling);
				
				if(hasWeapon){
					nav.stoppingDistance = 2.5f;
				}
				else{
                    nav.stoppingDistance = 2f;
				}

				InitAgent();
				return;
			}
			else if(Vector3.Distance(player.transform.position,transform.position) > rangeDistance)
			{
				isReached = false;
			}
		}
		else
		{
			// The agent must be enabled before setting its destination, and the body must not be
			// kinematic while the agent moves it.
			nav.enabled = true;
			reg.isKinematic = false;
			nav.destination = player.transform.position;
			
			// if player is far from range f
			if(!isAlwaysTracking && Vector3.Distance(player.transform.position,transform.position) > rangeDistance*1.5f){
				isStartTracking = false;
				isReached = false;
				isPatrolling = true;
				
				if(hasWeapon){
					nav.stoppingDistance = 2.5f;
				}
				else{
                    nav.stoppingDistance = 2f;
				}

				InitAgent();
				return;
			}
			else if(nav.remainingDistance > nav.stoppingDistance){ // If Enemy in range					
				nav.destination = player.transform.position;

				if(!ani.IsPlaying("run") && !ani.IsPlaying("walking"))
				{
					WalkOrRun(true);
				}
				isReached = false;
				return;
			}
		}

		// Reached the player: switch to idle and freeze the agent and body so the attack loop can
		// take over.
		if(!ani.IsPlaying("idle") && !isReached){
			isReached = true;
			
			ani.CrossFade("idle");
			nav.enabled = false;
			reg.isKinematic = true;				
		}
	}
	
	void Patrol(){
		// A guard with no waypoints has no round to walk: it stands idle where the chase ended.
		if(patrolWayPoints.Length == 0){
			isPatrolling = false;
			ani.CrossFade("idle");
			nav.enabled = false;
			reg.isKinematic = true;
			return;
		}

		if(!nav.enabled)
		{
			nav.enabled = true;
		}			

		// wayPointIndex must stay below patrolWayPoints.Length; the wrap further down keeps it
		// there.
		transform.LookAt(patrolWayPoints[wayPointIndex]);

		if(nav.remainingDistance > nav.stoppingDistance){
			reg.isKinematic = false;
			if(!ani.IsPlaying("run") && !ani.IsPlaying("walking")){				
				WalkOrRun(false);
			}
		}
		else{
			if(!ani.IsPlaying("idle")){				
				ani.CrossFade("idle");
				nav.enabled = false;
				reg.isKinematic = true;
			}
			
			// With isDelayedRequired the guard idles at each waypoint until the timer passes
			// atTargetWaitTime, e.g. 3 seconds, before moving on.
			if(isDelayedRequired)
			{
				waitAtTargetTimer += Time.deltaTime;
				if(waitAtTargetTimer <= atTargetWaitTime){
					return;
				}
				waitAtTargetTimer = 0f;
			}
			
			// The prefix increment runs before the modulo, so with three waypoints index 2 becomes
			// 3 % 3 = 0 and the round restarts.
			wayPointIndex = ++wayPointIndex%patrolWayPoints.Length;
			SetNextTarget();
		}
	}
	
	void InitAgent(){
		// Guards with no waypoints have nothing to head for, so they keep whatever pose they had.
		if(patrolWayPoints.Length == 0) return;
		nav.speed = patrolSpeed;
		SetNextTarget();
		WalkOrRun(false);
	}
	
	void SetNextTarget(){
		nav.enabled = true;
		nav.destination = patrolWayPoints[wayPointIndex].position;
	}
	
	void WalkOrRun(bool isRun){
		nav.enabled = true;
		reg.isKinematic = false;
		
		if(isRun)
		{
			// Running and walking set both the speed and the clip, so the agent speed always
			// matches the animation chosen here.
			patrolSpeed = 2f;
			ani.CrossFade("run");	
		}
		else
		{
			patrolSpeed = 1.25f;		
			ani.CrossFade("walking");
		}
		nav.speed = patrolSpeed;
	}
	
	void OnCollisionEnter(Collision collision){
		foreach(ContactPoint contact in collision.contacts){
			// The guard's own weapon collider touching the player counts only while an attack clip
			// is playing.
			if (contact.thisCollider.tag == "Weapon" && collision.transform.tag == "Player"){
				if(ani.IsPlaying("punch01") || ani.IsPlaying("punch02") || ani.IsPlaying("kicking01") || ani.IsPlaying("kicking02") || ani.IsPlaying("sword01") || ani.IsPlaying("sword02")) {
					contact.thisCollider.GetComponent<PlayerWeapon>().WeaponAttack(collision.transform);
					isAlwaysTracking = true;
					break;
				}
			}
		}
		
		// Destroy takes effect at the end of the frame, so the weapon's component is still
		// reachable on the next line.
		if(collision.transform.tag == "Weapon"){
			Destroy(collision.gameObject);
			collision.transform.GetComponent<PlayerWeapon>().WeaponAttack(transform);
			isAlwaysTracking = true;
		}
	}
	
	public void GotHit(int healthReduce, bool isDefend, bool isArrow){
		if(isDied)
		{
			return;
		}

		isAlwaysTracking = true;
		// Random.Range(0,10000)%2 is 0 or 1, so a defendable hit is blocked about half the time
		// and costs no health.
		if(Random.Range(0,10000)%2 == 1 && isDefend)
		{
			ani.CrossFade("defend");	
			mSoundManager.PlayVoiceOverSound(11);
		}
		else
		{
			if(isArrow)
			{
				mSoundManager.PlaySound(9);
			}

			// The bar is created only on the first real hit; the field is then repointed at the
			// bar's first child, so later scaling applies to that child and death hides its
			// parent.
			if(!isHealthBarAttached && healthBar != null)
			{
				isHealthBarAttached = true;
				healthBar = (GameObject)Instantiate(healthBar, new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z),transform.localRotation);
				healthBar.transform.parent = transform;
				healthBar = healthBar.transform.GetChild(0).gameObject;
			}

			// The clip name ends in 1 or 2, picking gothit01 or gothit02.
			ani.CrossFade("gothit0" + (Random.Range(0,10000)%2 + 1));
			mSoundManager.PlayVoiceOverSound(2);
			Instantiate(bloodParticle, new Vector3(transform.localPosition.x,transform.localPosition.y+1.25f,transform.localPosition.z), Quaternion.identity);
			
			currentHealth -= healthReduce;
			
			if(currentHealth <= 0)
			{
				isDied = true;
				GameConstants.EnemyDiedCounter++;
				GetComponent<BoxCollider>().enabled = false;
				if(isHealthBarAttached)
				{
					healthBar.transform.parent.gameObject.SetActive(false);
				}
				showDeathAnimation(isDefend);
			}
			else
			{
				if(isHealthBarAttached)
				{
					// Shrinks the bar's z scale with health lost, e.g. total 100 and current 70
					// gives 1 - 30/100 = 0.7.
					healthBar.transform.localScale = new Vector3(2f, 2f, 1 - ((float)(totalHealth-currentHealth)/(float)totalHealth));
				}
			}
		}
	}

	void showDeathAnimation(bool pIsDefend)
	{
		// A modulo of 5 plus 1 picks one of death01 to death05.
		ani.CrossFade("death0" + (Random.Range(0,1000)%5 + 1));			
		mSoundManager.PlayVoiceOverSound(3);
		StartCoroutine(DisableNavigation());
	}
	
	IEnumerator DisableNavigation(){
		// Lets the death clip play before the body is frozen and the map marker hidden.
		yield return new WaitForSeconds(1.2f);
		reg.useGravity = false;
		reg.isKinematic = true;
		GetComponent<BoxCollider>().enabled = false;

		if(GetComponent<ObjectiveIndicator>() != null)
		{
			GetComponent<ObjectiveIndicator>().DeactivateEndFadeOut();
		}
		nav.enabled = false;
		mapArrow.SetActive(false);
	}
	
	IEnumerator HittingToPlayerWithWeapon(){
		// Each pass waits the guard's fixed delay, then starts a fresh copy of itself at the end,
		// so attacks repeat for as long as the object is active.
		yield return attackingDelayTime;
		isHitting = false;
	
		// A dead player sends the guard back to patrol; Update then stops it from moving while the
		// player stays dead.
		if(mPlayerController != null && mPlayerController.isDied)
		{
			isStartTracking = false;
			isReached = false;
			isPatrolling = true;
			isHitting = false;
		}
		else if(isReached && !isDied && !isGotHit && GameConstants.currentGameState == GameConstants.GameState.GamePlay){
			isHitting = true;
			
			if(Random.Range(0,10000)%2 == 1)
			{
				ani.CrossFade("sword0" + (Random.Range(0,1000)%2 + 1));
				mSoundManager.PlaySound(2);
			}
			else
			{
				ani.CrossFade("kicking0" + (Random.Range(0,1000)%2 + 1));
				mSoundManager.PlaySound(5);
			}
		}
		
		StartCoroutine(HittingToPlayerWithWeapon());
	}
	
	IEnumerator HittingToPlayerWithoutWeapon(){
		yield return attackingDelayTime;
		isHitting = false;
		
		if(mPlayerController != null && mPlayerController.isDied)
		{
			isStartTracking = false;
			isReached = false;
			isPatrolling = true;
			isHitting = false;
		}
		else if(isReached && !isDied && !isGotHit && GameConstants.currentGameState == GameConstants.GameState.GamePlay){
			isHitting = true;
			
			if(Random.Range(0,10000)%2 == 1)
			{
				ani.CrossFade("punch0" + (Random.Range(0,1000)%2 + 1));
				mSoundManager.PlaySound(4);
			}
			else
			{
				ani.CrossFade("kicking0" + (Random.Range(0,1000)%2 + 1));
				mSoundManager.PlaySound(5);
			}
		}
		StartCoroutine(HittingToPlayerWithoutWeapon());
	}
	
	 IEnumerator showLevelFailed()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemy in enemies)
		{
			// Every guard tagged Enemy joins the chase once any guard set to fail the level
			// catches the player.
			enemy.GetComponent<EnemyAI>().isAlwaysTracking = true;
		}
		
		// WaitForSeconds uses scaled time, so at a time scale of 0.1 the half second lasts about
		// five real seconds of slow motion before the level fails.
		Time.timeScale = 0.1f;
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1f;
		GameConstants.currentGameState = GameConstants.GameState.LevelFailed;

	}
}
