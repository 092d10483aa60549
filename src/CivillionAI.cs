/*
 * Drives a civilian NPC with a NavMeshAgent, legacy Animation and Rigidbody. Non-prisoners patrol
 * the children of patrolWayPoints, pause at each, and are also pushed to the next waypoint by a
 * repeating 20 s coroutine. Prisoners stand idle until their Door reports open, then run to
 * mExitPoint and are destroyed on arrival. A player entering the trigger scares the NPC, and a
 * priest may hand the hero a shield. wayPointIndex and isDied are shared by Update and the
 * coroutines, and showDiedCivilion is the one-way death path that halts all of them.
 */
using System.Collections;
using UnityEngine;

public class CivillionAI : MonoBehaviour
{
    public bool isPriest;
    public bool isMale;
    public bool isPrisoner;
    /// <summary>
    /// Overwritten in Start with a random 1 to 10 s, so the inspector value is never used.
    /// </summary>
    public float atTargetWaitTime = 1f;   
    public Transform patrolWayPoints;
    public Door mDoor;
    public Transform mExitPoint;

    private UnityEngine.NavMeshAgent nav;                                                                                              
    private Animation ani;
    private Rigidbody reg;
    private Transform exitPath;
    private float waitAtTargetTimer;
    /// <summary>
    /// Index into patrolWayPoints' children, advanced modulo childCount; with 4 children, index 3
    /// wraps to 0.
    /// </summary>
    public int wayPointIndex;
    /// <summary>
    /// Latch so the prisoner's destination is set once; later frames only check for arrival.
    /// </summary>
    private bool isTrackOnExitPoint;
    public bool isDied;
    public HUD mHUD;
    /// <summary>
    /// Lets only one scare coroutine run at a time; cleared when that coroutine resumes patrolling.
    /// </summary>
    private bool isTerrified;
    public GameObject shieldParticleEffect;

    void Start()
    {

        nav = GetComponent<UnityEngine.NavMeshAgent>();
        ani = GetComponent<Animation>();
        reg = GetComponent<Rigidbody>();

        // Prisoners skip patrolling and use a stopping distance of 0, so ExitPatrolling destroys
        // them only when the remaining distance reaches 0.
        if (!isPrisoner)
        {

            /* get nearest waypoint index */
            wayPointIndex = getNearestWayPoint();
            /* assign target point*/
            InitAgent();

            // Patrol treats being within 1 unit of a waypoint as arrived.
            nav.stoppingDistance = 1f;

            /* reset civillion npc */
            StartCoroutine(ResetCivillionPosition());

        }
        else
        {
            ani.CrossFade("idle");
            nav.stoppingDistance = 0f;
        }

        // Runs for both kinds of NPC, so each one pauses for a different time at waypoints.
        atTargetWaitTime = Random.Range(1f, 10f);
    }

    // Update is called once per frame
    void Update()
    {
        // Dead NPCs, and every game state other than GamePlay, freeze all movement logic.
        if (isDied || GameConstants.currentGameState != GameConstants.GameState.GamePlay)
            return;

        if (!isPrisoner)
        {
            Patrol();
        }
        else
        {
            // The gate flag is set by Door.OpenDoor when the key exists.
            if (mDoor != null && mDoor.isGateOpen)
            {
                if (!isTrackOnExitPoint)
                {
                    isTrackOnExitPoint = true;
                    nav.destination = mExitPoint.position;
                    WalkOrRun(true);
                }
                else
                    ExitPatrolling();
            }
        }

    }

    void Patrol()
    {

        // While still travelling, keep facing the current waypoint and skip the waiting logic.
        if(nav != null & nav.remainingDistance > nav.stoppingDistance)
        {
                transform.LookAt(patrolWayPoints.GetChild(wayPointIndex));
            return;
        }

        // On arrival, switch to idle once; the IsPlaying check stops the CrossFade restarting
        // every frame, and kinematic plus zero speed hold the NPC still.
        if (!ani.IsPlaying("idle"))
        {
            reg.isKinematic = true;            
            ani.CrossFade("idle");
            nav.speed = 0;
        }

        // With a wait of 3.5 s at 60 fps, about 210 frames pass before the index advances.
        waitAtTargetTimer += Time.deltaTime;

        if (waitAtTargetTimer <= atTargetWaitTime)
            return;

        waitAtTargetTimer = 0;

        wayPointIndex = (wayPointIndex + 1) % patrolWayPoints.childCount;

        SetNextTarget();
    }

    void ExitPatrolling()
    {
        if (nav.remainingDistance > nav.stoppingDistance)
            return;
        Destroy(gameObject);
    }

    void InitAgent()
    {
        SetNextTarget();                
    }

    void SetNextTarget()
    {
        nav.destination = patrolWayPoints.GetChild(wayPointIndex).position;
        WalkOrRun(false);
    }
    
    /// <summary>
    /// Returns the first child within 10 units in child order, not the closest; when none
    /// qualifies, returns a random index. As a side effect it writes wayPointIndex on a match.
    /// </summary>
    int getNearestWayPoint()
    {
        int wayIndex = 0;
        for (wayIndex = 0; wayIndex < patrolWayPoints.childCount; wayIndex++)
        {
            if (Vector3.Distance(transform.position, patrolWayPoints.GetChild(wayIndex).position) <= 10)
            {
                wayPointIndex = wayIndex;
                break;
            }
        }

        // The loop ran to the end without breaking, so no waypoint was near.
        if (wayIndex >= patrolWayPoints.childCount)
        {
            wayIndex = Random.Range(0, patrolWayPoints.childCount);
        }

        return wayIndex;
    }

    /// <summary>
    /// A priest with no shield showing prays, hands the hero a shield after 2 s and is destroyed 2
    /// s later. Otherwise the NPC waits 2 s, then, if still alive, runs to the next waypoint and
    /// can be scared again.
    /// </summary>
    IEnumerator showTerrifing(GameObject mPlayer)
    {
        nav.speed = 0;

        if (isPriest)
        {

            // When the shield is already showing, the priest reacts like a scared NPC but without
            // a voice line.
            if (!GameConstants.isShieldVisible)
            {
                ani.CrossFade("dua");
                Instantiate(shieldParticleEffect, new Vector3(transform.position.x, transform.position.y + 0.656f, transform.position.z), Quaternion.identity);
                for (int c = 0; c < 3; c++)
                    transform.LookAt(mPlayer.transform);

                yield return new WaitForSeconds(2f);

                mPlayer.GetComponent<HeroCtrl>().showShieldOnPlayer();
                
                yield return new WaitForSeconds(2f);

                Destroy(gameObject);
            }
            else
            {
                yield return new WaitForSeconds(2);
                // If the NPC died during the wait, stop here: patrol does not resume and
                // isTerrified stays set.
                if (isDied) yield break;

                // InitAgent sets walking, and WalkOrRun(true) then switches it to running.
                wayPointIndex = ++wayPointIndex % patrolWayPoints.childCount;
                InitAgent();
                WalkOrRun(true);

                isTerrified = false;
            }

        }
        else
        {
            ani.CrossFade("terrified");

            if (isMale)
                mHUD.getSoundManager().PlayVoiceOverSound(7);
            else
                mHUD.getSoundManager().PlayVoiceOverSound(6);


            yield return new WaitForSeconds(2);
            if (isDied) yield break;
            
            wayPointIndex = ++wayPointIndex % patrolWayPoints.childCount;
            InitAgent();
            WalkOrRun(true);
        
            isTerrified = false;
        }

    }

    /// <summary>
    /// Clears kinematic so the Rigidbody responds again; Patrol sets it back when idling.
    /// </summary>
    void WalkOrRun(bool isRun)
    {
        reg.isKinematic = false;
        if (isRun)
        {
            nav.speed = 2;
            ani.CrossFade("run");
        }
        else
        {
            nav.speed = 1;
            ani.CrossFade("walking");
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if(c.tag == "Player" && !isTerrified)
        {
            isTerrified = true;
            StartCoroutine(showTerrifing(c.gameObject));
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        // Breaks after the first hit, so a strike lands at most once per collision.
        foreach (ContactPoint c in collision.contacts)
        {
            if (c.thisCollider.tag == "Weapon" && collision.transform.tag == "Player")
            {
                if (ani.IsPlaying("punch01") || ani.IsPlaying("punch02") || ani.IsPlaying("kicking01") || ani.IsPlaying("kicking02") || ani.IsPlaying("sword01") || ani.IsPlaying("sword02"))
                {
                    c.thisCollider.GetComponent<PlayerWeapon>().WeaponAttack(collision.transform);
                    break;
                }
            }
        }

        // Unity defers Destroy to the end of the frame, so the next line can still read
        // PlayerWeapon from the object.
        if (collision.transform.tag == "Weapon")
        {
            Destroy(collision.gameObject);
            collision.transform.GetComponent<PlayerWeapon>().WeaponAttack(transform);
        }
    }

    /* 
     *  cause of civillion died 
     *  - hitting by the playes weapon
     *  - killed enemy 
     */
    public void showDiedCivilion()
    {
        // Repeated calls are no-ops, so CivillionDiedCounter counts each NPC once.
        if (isDied)
            return;
        GameConstants.CivillionDiedCounter++;
        isDied = true;
        nav.Stop();
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<SphereCollider>().enabled = false;
        // Picks death01 to death05; for example, 7342 % 5 = 2, and 2 + 1 gives "death03".
        ani.CrossFade("death0" + (Random.Range(0, 10000) % 5 + 1));
        mHUD.getSoundManager().PlaySound(13);
        reg.isKinematic = true;
        Debug.Log("Died:" + this.transform.name);
    }

    /// <summary>
    /// Every 20 s this moves the NPC on to the next waypoint, then reschedules itself for as long
    /// as the NPC lives.
    /// </summary>
    IEnumerator ResetCivillionPosition()
    {
        yield return new WaitForSeconds(20);
        if (isDied) yield break;

        wayPointIndex = ++wayPointIndex % patrolWayPoints.childCount;
        InitAgent();
        WalkOrRun(false);
        
        // Starts a fresh coroutine instead of looping, and the chain ends once isDied is true.
        StartCoroutine(ResetCivillionPosition());

    }

}
