/*
 * Makes the attached TrailRenderer's time pulse by 0.05 every 0.1 s: it shrinks while above 0.1,
 * then grows while below 0.1, flipping direction at each crossing, repeatedly.
 */
using UnityEngine;
using System.Collections;

public class TrailEffectManager : MonoBehaviour
{
	private TrailRenderer trailRender;
	private bool isMoveUp;

	void Start () 
	{
		trailRender = gameObject.GetComponent<TrailRenderer>();
		showTrailEffect ();
	}

	void showTrailEffect()
	{
		if (isMoveUp)
		{
			StartCoroutine(showTrailNext());
		}
		else
		{
			StartCoroutine(showTrailBack());
		}
	}

	IEnumerator showTrailBack ()
	{
		if (trailRender.time > 0.1f)
		{
			trailRender.time -= 0.05f;
		}
		else
		{
			isMoveUp = true;
		}
		yield return new WaitForSeconds (0.1f);
		showTrailEffect ();
	}
	
	IEnumerator showTrailNext ()
	{
		if (trailRender.time < 0.1f)
		{
			trailRender.time += 0.05f;
		}
		else
		{
			isMoveUp = false;
		}

		yield return new WaitForSeconds (0.1f);
		showTrailEffect ();
	}

	void Update ()
	{

	}
}
