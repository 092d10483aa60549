/*
 * Starts a full-screen movie that any input cancels, then a coroutine loads the scene given by
 * GameConstants.currentScene after a brief wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class GameSplash : MonoBehaviour
{
    public string videoName = "Vital.mp4"; // Replace with your movie name
    // Use this for initialization
    void Start()
    {
        if (videoName != null)
        {
            Handheld.PlayFullScreenMovie(videoName, Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        StartCoroutine(showSplash());
    }
    IEnumerator showSplash()
    {
        // Waits a hundredth of a second before switching scenes.
        yield return new WaitForSeconds(0.01f);
        SceneManager.LoadScene(GameConstants.currentScene);
    }
}
