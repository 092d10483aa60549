/*
 * Opens only when isKeyExist is set: it disables the collider, flags isGateOpen, swings to 90
 * degrees and plays sound 1.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public bool isKeyExist;
    public bool isGateOpen;

    public void OpenDoor(SoundManager pSoundManager)
    {
        if (isKeyExist)
        {
            GetComponent<BoxCollider>().enabled = false;
            isGateOpen = true;
            transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
            pSoundManager.PlaySound(1);
        }
    }
}
