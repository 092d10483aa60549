/*
 * Slides a UI panel in when it is enabled and out when exitAnimation is called, using iTween. Each
 * call picks one of four directions at random, and the exit tween deactivates the object when it
 * finishes.
 */
using UnityEngine;

public class DialogAnimation : MonoBehaviour
{

    void OnEnable()
    {
        playAnimation();
    }

    void playAnimation()
    {
        {
            // The int Random.Range excludes 10000, and % 4 gives 0 to 3; 0 goes to the else
            // branch. For example, 5 % 4 = 1 tweens from x 0.
            int num = Random.Range(1, 10000) % 4;

            // Resetting to the centre first makes MoveFrom always end at the same resting
            // position.
            gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            if (num == 1)
            {

                iTween.MoveFrom(gameObject, iTween.Hash("x", 0f, "time", 2f));
            }
            else if (num == 2)
            {
                iTween.MoveFrom(gameObject, iTween.Hash("y", 0f, "time", 2f));
            }
            else if (num == 3)
            {

                iTween.MoveFrom(gameObject, iTween.Hash("y", Screen.height, "time", 2f));
            }
            else
            {
                iTween.MoveFrom(gameObject, iTween.Hash("x", Screen.width, "time", 2f));
            }
        }
    }

    public void exitAnimation()
    {
        int num = Random.Range(1, 10000) % 4;

        if (num == 1)
        {
            // Moves out by twice the screen size; "oncomplete" calls hideObject by name, so
            // renaming that method breaks hiding.
            iTween.MoveTo(gameObject, iTween.Hash("x", Screen.width * 2, "time", 1.25f, "oncomplete", "hideObject"));
        }
        else if (num == 2)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", -(Screen.height * 2), "time", 1.25f, "oncomplete", "hideObject"));
        }
        else if (num == 3)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", Screen.height * 2, "time", 1.25f, "oncomplete", "hideObject"));
        }
        else 
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", -(Screen.width * 2), "time", 1.25f, "oncomplete", "hideObject"));
        }
    }

    public void hideObject()
    {
        gameObject.SetActive(false);
    }
}
