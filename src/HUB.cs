/*
 * Switches to the scene at the given build index through Application.LoadLevel.
 */
using UnityEngine;

public class HUB : MonoBehaviour {

	public void LoadScene(int _id)
    {
		Application.LoadLevel(_id);
    }
}
