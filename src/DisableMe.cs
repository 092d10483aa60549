using System.Collections;
using UnityEngine;

public class DisableMe : MonoBehaviour {

    public bool destroy = true;
    public float time = 2;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Each enable restarts the timer. After time seconds the object is destroyed, or only
    /// deactivated when destroy is false.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(Disable());
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(time);
        if (destroy)
            Destroy(gameObject);
        else 
        {
            gameObject.SetActive(false);
        }
    }
}
