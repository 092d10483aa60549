/*
 * Runs a cutscene once the HUD enters gameplay. Update enables the Animator a single time and
 * hides the HUD's first child. showText types a line from GameConstants one character at a time
 * with a sound, then hides and clears it. BackToPlay restores the HUD, starts enemy tracking for
 * level 9 or dungeon mode, deactivates this object and logs an analytics screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class CutSceneText : MonoBehaviour
{
    private HUD mHUD;
    private bool isAnimationStarted;

    // Use this for initialization
    void Start()
    {
        mHUD = GameObject.FindGameObjectWithTag("HUD").GetComponent<HUD>();
    }

    // Update is called once per frame
    void Update()
    {
        // isAnimationStarted makes this block run only on the first qualifying frame.
        if (!isAnimationStarted && mHUD.currentMeue == HUD.GP_Menus.GamePlayHUD)
        {
            isAnimationStarted = true;
            GetComponent<Animator>().enabled = true;
            mHUD.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void showText(int id)
    {
        // Both the text's grandparent and parent are shown, but only the parent is hidden at the
        // end.
        mHUD.cutSceneTxt.transform.parent.parent.gameObject.SetActive(true);
        mHUD.cutSceneTxt.transform.parent.gameObject.SetActive(true);

        // Dungeon texts are indexed by id alone; normal texts by level and id in a 2D array.
        if (GameConstants.isDungeonModeActivated)
            StartCoroutine(StartTextAnimation(GameConstants.cutSceneDungeonTexts[id]));
        else
            StartCoroutine(StartTextAnimation(GameConstants.cutSceneTexts[GameConstants.currentLevel, id]));
    }

    IEnumerator StartTextAnimation(string str)
    {
        yield return new WaitForSeconds(1);
        
        // Each character takes 0.1 s: a 20-character line takes 2 s after the initial 1 s,
        // followed by a 2.5 s hold.
        for (int c = 0; c < str.Length; c++)
        {
            mHUD.getSoundManager().PlaySound(16);
            // Appends, so any earlier text stays until the clear at the end.
            mHUD.cutSceneTxt.text += str[c];
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(2.5f);

        mHUD.cutSceneTxt.transform.parent.gameObject.SetActive(false);
        mHUD.cutSceneTxt.text = string.Empty;
    }

    public void BackToPlay()
    {
        // Hides HUD child 2 and reshows child 0, which Update hid.
        mHUD.transform.GetChild(2).gameObject.SetActive(false);
        mHUD.transform.GetChild(0).gameObject.SetActive(true);

        /* start enemies tracking after the completion of the cutscene */
        if(GameConstants.currentLevel == 9 || GameConstants.isDungeonModeActivated)
        {
             transform.parent.GetComponent<EnemyWaveController>().StartEnemiesTracking();
        }
        this.gameObject.SetActive(false);

        /* analytics for cutscene play */
        if (GameConstants.isDungeonModeActivated)
            ConsoliPELDERIXUtills.logScreen("CutSceneCompleted:E1:Dungeon:" + GameConstants.currentDungeonLevel);
        else
            ConsoliPELDERIXUtills.logScreen("CutSceneCompleted:E1:Lvl:" + GameConstants.currentLevel);
    }
}
