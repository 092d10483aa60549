/*
 * Drives the menu priest: Update walks it toward target, swaps two children of the MainMenu's
 * ninth child as it comes near, then on arrival starts a timed sequence that ends by calling
 * MainMenu.EndPriestRole.
 */
using UnityEngine;
using System.Collections;

public class PriestMenuController : MonoBehaviour {


	public Transform target;
	public float speed;
	public MainMenu mMainMenu;
	public GameObject[] animations;
	private Animation mAnimat;

	/// <summary>
	/// Latches true on arrival so the crossfade, crouch call and coroutine start only once; it also
	/// keeps the priest from moving again.
	/// </summary>
	private bool  isStopWalking;

	private bool isBGVisible;

	void Start () 
	{
		mAnimat = transform.GetComponent<Animation>();
		
	}
	void Update ()
	{
		if ((Vector3.Distance (transform.position , target.position) > 1f)&&(isStopWalking == false))
		{
			transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);

			if ((Vector3.Distance (transform.position,target.position)< 1.25f)&&(isBGVisible==false))
			{
				isBGVisible = true;

				mMainMenu.transform.GetChild(8).GetChild(0).gameObject.SetActive(false);
				mMainMenu.transform.GetChild(8).GetChild(1).gameObject.SetActive(true);

			}



		}
		else if ((mAnimat.IsPlaying ("walking")) && (isStopWalking == false))
		{
			isStopWalking = true;

			mAnimat.CrossFade("dua");

			mMainMenu.showNinjaLiveCrouchAnimation();

			StartCoroutine(StartPriestingOnNinja());
		}
	}

	IEnumerator StartPriestingOnNinja ()
	{
		// Timeline from arrival: animations[0] shows at 3 s, animations[1] at 5 s, and
		// EndPriestRole runs at 7 s.
		yield return new WaitForSeconds(3f);
		animations[0].SetActive(true);


		yield return new WaitForSeconds(2f);
		animations[1].SetActive(true);

		yield return new WaitForSeconds(2f);
		mMainMenu.EndPriestRole();

	}
}
