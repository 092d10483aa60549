using UnityEngine;
using System.Collections;

/// <summary>
/// The player ("Ninja"): health, the weapon in hand, ammo and the shield. Reaching a Ring hands on to
/// its objective check, and touching a Door tries to open it.
/// </summary>
public class HeroCtrl : MonoBehaviour {
	public enum WeaponState
	{
		Nothing,
		Sword,
		Bow
	}

	[System.Serializable]
	public class Weapons
	{
		public GameObject bow_Quiver;
	}

	public WeaponState weaponState = WeaponState.Nothing;
	public int currentHealth = 100;
	public int maxArrowContains;
	public int maxSurrikenContains;
	public bool isDied;
	public Weapons weapons = new Weapons();
	public GameObject shield;

	private int totalHealth;
	private SoundManager mSoundManager;
	private HUD mHUD;

	void Awake () {
		totalHealth = currentHealth;
	}

	void Start () {
		mSoundManager = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<SoundManager> ();
		mHUD = GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUD> ();
	}

	/// <summary>
	/// The HUD's weapon button: steps Nothing, Sword, Bow and back to Nothing, and the HUD shows that
	/// weapon's controls.
	/// </summary>
	public void switchWeapon () {
		weaponState = (WeaponState)(((int)weaponState + 1) % 3);
		mHUD.weaponSelected ();
	}

	public int getTotalHealth () {
		return totalHealth;
	}

	/// <summary>
	/// At zero health the player dies and the level fails.
	/// </summary>
	public void GotHit (int healthReduce) {
		if (isDied) {
			return;
		}
		currentHealth -= healthReduce;
		if (currentHealth <= 0) {
			currentHealth = 0;
			isDied = true;
			GameConstants.currentGameState = GameConstants.GameState.LevelFailed;
		}
	}

	public void ResetPlayerAllStates () {
		isDied = false;
	}

	public void showShieldOnPlayer () {
		StartCoroutine (ShowShield ());
	}

	IEnumerator ShowShield () {
		GameConstants.isShieldVisible = true;
		shield.SetActive (true);
		yield return new WaitForSeconds (GameConstants.Shield_Time);
		shield.SetActive (false);
		GameConstants.isShieldVisible = false;
	}

	void OnTriggerEnter (Collider other) {
		Ring ring = other.GetComponent<Ring> ();
		if (ring != null) {
			ring.checkNextState (transform, mSoundManager);
		}
	}

	void OnCollisionEnter (Collision collision) {
		Door door = collision.gameObject.GetComponent<Door> ();
		if (door != null) {
			door.OpenDoor (mSoundManager);
		}
	}
}
