/*
 * Finishes the level the first time anything enters this trigger: it reports "Complete Level" to
 * LevelManager at once, then calls PauseControl to finish the level 0.8 seconds later.
 */
using UnityEngine;
using System.Collections;

public class TriggerFinsh : MonoBehaviour 
{
    #region private vars

    private bool isEntered = false;
    private float showFinshWait = 0.8f;
    #endregion
    #region methods

    void OnTriggerEnter(Collider other)
    {
        if (!isEntered)
        {
            isEntered = true;
            LevelManager.Instance.CheckLandedTrick("Complete Level");
			StartCoroutine(enumWaitShow());

        }   
    }

    private IEnumerator enumWaitShow()
    {
        yield return new WaitForSeconds(showFinshWait);
        PauseControl.Instance.FinishLevel();
        print("FINISH");
    }
    #endregion
}
