/*
 * Pulses a UI Image by stepping its RectTransform size and sprite through a four-frame cycle every
 * 0.15 seconds, for as long as the object stays enabled.
 */
using UnityEngine;
using System.Collections;

public class LevelAnimation : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		mTransform = GetComponent<RectTransform> ();
		mImage = GetComponent<UnityEngine.UI.Image> ();
		StartCoroutine (showAnimation ());
	}
	
	public Sprite[] animations;
	private UnityEngine.UI.Image mImage;
	private RectTransform mTransform;
	private WaitForSeconds delay = new WaitForSeconds(0.15f);
	
	/// <summary>
	/// The frames use sprites 0, 1, 2, 1, so animations needs at least three entries. Starting a
	/// fresh coroutine at the end repeats the cycle.
	/// </summary>
	IEnumerator showAnimation(){
		mTransform.sizeDelta = new Vector2 (52, 36);
		mImage.sprite = animations [0];
		yield return delay;
		
		mTransform.sizeDelta = new Vector2 (76, 46);
		mImage.sprite = animations [1];
		yield return delay;
		
		mTransform.sizeDelta = new Vector2 (90, 56);
		mImage.sprite = animations [2];
		yield return delay;
		
		mTransform.sizeDelta = new Vector2 (76, 46);
		mImage.sprite = animations [1];
		yield return delay;
		
		StartCoroutine (showAnimation ());
	}

}
