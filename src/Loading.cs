/*
 * Loading screen: it shows a banner and loads the scene named in GameConstants.currentScene
 * asynchronously. While the load runs, it spins mStart about its z axis.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
		private WaitForSeconds delay = new WaitForSeconds (0.01f);
		// Use this for initialization
		void Start () {
				ConsoliPELDERIXUtills.showBanner ();
				StartCoroutine (LevelCoroutine (GameConstants.currentScene));
				Resources.UnloadUnusedAssets ();
		}
	
		IEnumerator LevelCoroutine(string levelName)
		{
				var async=SceneManager.LoadSceneAsync(levelName);
				async.allowSceneActivation=true;
				// Each pass waits 0.01 seconds and then one more frame before checking isDone
				// again.
				while(!async.isDone)
				{
						mStart.Rotate (0.0f, 0.0f, 500.0f*Time.deltaTime);
						yield return delay;
						yield return null;
				}
		}

		public Transform mStart;
}
