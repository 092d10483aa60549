/*
 * Returns to the scene at build index 0 through Application.LoadLevel.
 */
using UnityEngine;

public class UI_Back : MonoBehaviour {

	public void LoadHUB()
    {
		Application.LoadLevel(0);
    }
}
