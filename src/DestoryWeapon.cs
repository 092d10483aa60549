/*
 * Propels a thrown weapon with a constant force along a local axis each physics step until its
 * first counted hit. It is destroyed DestroyTime after spawning, or DestroyTime after that hit,
 * whichever comes first. Non-shuriken weapons briefly show their second child.
 */
using System.Collections;
using UnityEngine;

public class DestoryWeapon : MonoBehaviour
{
    public float DestroyTime = 10;
    public float releaseTime = 0.2f;
    private bool isReleased, isCollide;
    public bool isSurriken;
    private Vector3 moveDirection;

    /// <summary>
    /// Cached once and reused by showInnerCamera.
    /// </summary>
    private WaitForSeconds camDelay = new WaitForSeconds(1f);
    // Use this for initialization
    void Start()
    {
        isReleased = false;
        StartCoroutine(SetWeaponRelease());

        if(isSurriken)
            moveDirection = new Vector3(-1, 0, 0);
        else
        {
            StartCoroutine(showInnerCamera());
            moveDirection = new Vector3(0, 0, 1);
        }

        // This lifetime timer starts at spawn, whether or not anything is hit.
        StartCoroutine(DestoryWeaponOnTimeComplete());
            
    }

    IEnumerator showInnerCamera()
    {
        transform.GetChild(1).gameObject.SetActive(true);
        yield return camDelay;
        transform.GetChild(1).gameObject.SetActive(false);
    }
    IEnumerator SetWeaponRelease()
    {
        yield return new WaitForSeconds(releaseTime);
        isReleased = true;
    }

    void FixedUpdate()
    {
        // The force is applied in local axes, 100 times moveDirection every FixedUpdate.
        if(!isCollide)
        transform.GetComponent<Rigidbody>().AddRelativeForce(moveDirection * 100);
    }
    void OnCollisionEnter(Collision collision)
    {
        // Contacts before releaseTime, or with an object named "Enemy", are ignored; the first
        // counted hit stops propulsion.
        if (isReleased && !isCollide && collision.gameObject.name != "Enemy")
        {
            isCollide = true;
            StartCoroutine(DestoryWeaponOnTimeComplete());
        }
    }

    IEnumerator DestoryWeaponOnTimeComplete()
    {
        yield return new WaitForSeconds(DestroyTime);
        Destroy(gameObject);
    }
}
