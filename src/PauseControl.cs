/*
 * Holds the pause state for a level and is reached through the static Instance that Start sets.
 * Pause and Resume share canResumeOrPause as a lock: each clears it, and a 0.2-second coroutine
 * sets it back, so extra taps in that window do nothing. Pause leaves time running until its wait
 * ends and then freezes it, while Resume unfreezes first and then waits. FinishLevel clears the
 * lock with no coroutine to restore it and shows the finish panel. Restart reloads the scene only
 * while the game is unpaused or the level is finished.
 */
using UnityEngine;
using System.Collections;

public class PauseControl : MonoBehaviour {
    public static PauseControl Instance;
    public SelectedDifficulty difficultySelection;
	public GameObject pauseMenu;
    public GameObject helpMenu;
    public GameObject finishMenu;
    public GameObject XOutButon;
	public GameObject hud, menueButton;
	bool isFinishedLevel = false;
	bool canResumeOrPause = true;
	// Use this for initialization
	void Start () {
    Instance = this;
	    // All three panels start hidden, but the block is skipped when no pauseMenu is assigned.
	    if(pauseMenu)
	    {
	      pauseMenu.SetActive(false);
          helpMenu.SetActive(false);
          finishMenu.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShowHelp(bool on_off)
	{
        helpMenu.SetActive(on_off);
        hud.SetActive(!on_off);
        if (on_off)
        {
            menueButton.SetActive(false);
            Time.timeScale = 0;
        }
        else {
            menueButton.SetActive(true);
            Time.timeScale = 1;
             }
	}
	
	public void Pause()
	{
	  if(canResumeOrPause)
	  {
                print("pause");
                hud.SetActive(false);
                canResumeOrPause = false;
                pauseMenu.SetActive(true);
                difficultySelection.SetDifficutlyDisplay();
                StartCoroutine(enumPauseWait());
                print("fin pause");
           }
	}
	
	
	public void Resume()
	{
		if(!isFinishedLevel &&  canResumeOrPause)
		{
              print("resume");
              hud.SetActive(true);
              canResumeOrPause = false;
              StartCoroutine(enumResumeWait());
		      pauseMenu.SetActive(false);
		}
	}
	
	public bool IsPaused()
	{
	   // Pausing is judged by timeScale alone, so ShowHelp(true) also counts as paused.
	   return (Time.timeScale == 0);
	}
	
	
	
	IEnumerator enumPauseWait()
	{
	
	 // WaitForSeconds runs on scaled time, so the delay must finish before timeScale is set to
	 // zero, or it would never end.
	 yield return new WaitForSeconds(0.2f);
	 Time.timeScale = 0;
	 canResumeOrPause = true;
	}
	
	
	IEnumerator enumResumeWait()
	{
		
		 // Time is restored before the wait for the same reason: a scaled wait never finishes
		 // while timeScale is 0.
		 Time.timeScale = 1;
		yield return new WaitForSeconds(0.2f);
		 canResumeOrPause = true;
	}
	public void FinishLevel()
	{
     LevelManager.Instance.FinishLevel();
	
		isFinishedLevel = true;
		hud.SetActive(false);
             canResumeOrPause = false;
             
	         pauseMenu.SetActive(true);
             difficultySelection.SetDifficutlyDisplay();
            finishMenu.SetActive(true);
            XOutButon.SetActive(false);
	}
	
	public void ExitLevel()
	{
	
	}
	
	public void Restart()
	{
        // A restart in the middle of a level is refused while paused (timeScale 0); once the level
        // is finished, it is always allowed.
        if(!IsPaused() || isFinishedLevel)
        {
            StartCoroutine(enumRestart());
        }

	}
	IEnumerator enumRestart()
	{
        if(!isFinishedLevel)
        {
            LoadLevelEffect.Instance.FadeOut();
            while(!LoadLevelEffect.Instance.HasFadded())
            {
                yield return null;
            }
        }
        Application.LoadLevel(Application.loadedLevel);
		yield return null;
	}
	
	public bool IsFinished()
	{
	 return isFinishedLevel;
	}
}
