/*
 * Fills the pause screen with the level name, the selected difficulty badge, a completion stamp,
 * and the active challenge texts with their completed fillers. Start collects child objects named
 * "filler" and the Text components under difficultiesParent, and the two are paired by index.
 * Update redraws when SelectedDifficulty's value differs from the one last drawn, and once each
 * time it is shown. It also waits until LevelManager has loaded and gives a level ID of zero or more.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseDisplay : MonoBehaviour {
        public static PauseDisplay Instance;
        bool isFinished = false;
        public GameObject menueParent, difficultiesParent;
        public Text levelName;
        Text[] challengesText;
        GameObject[] completeFillers;
        public GameObject[] diffucilties;
        public GameObject completeStamp;
        int displayableLevel = -1;
        bool hasStarted;
        /// <summary>
        /// Starts at -1, which matches no difficulty index, so the first Update that can draw
        /// always does.
        /// </summary>
        int currentDiff = -1;
        LevelManager levelMan;

    // Use this for initialization
    void Start () {
            levelMan = LevelManager.Instance;
                levelMan.SetActiveChallengeInfo();
                

        RectTransform[] trans = GetComponentsInChildren<RectTransform>();
                // Holds up to 15 fillers, stored in the order GetComponentsInChildren returns
                // them.
                completeFillers = new GameObject[15];
             

                if (levelMan)
                {
                    displayableLevel = levelMan.GetLevelID();
                }
		int FillerCount = 0;
		for(int i = 0; i < trans.Length; i++)
		{
		  if( trans[i].name == "filler")
		  {
		   
		  completeFillers[FillerCount++] = trans[i].gameObject;
		  }
		}
                challengesText = difficultiesParent.GetComponentsInChildren<Text>();
               for (int i = 0; i < diffucilties.Length; i++)
		{
		 diffucilties[i].SetActive(false);
		}
                

                Instance = this;
            if (!hasStarted)
            {
                hasStarted = true;
            }
            print("fin pause load");

    }


    /// <summary>
    /// Refreshes the challenge info and level ID every time the object is enabled, not only on the
    /// first Start, and has the next Update redraw them.
    /// </summary>
    void OnEnable()
    {
        currentDiff = -1;
        levelMan = LevelManager.Instance;
        if (levelMan)
        {
            levelMan.SetActiveChallengeInfo();
            displayableLevel = levelMan.GetLevelID();
        }
    }

    void OnDisable()
    {
        levelMan = LevelManager.Instance;
        if (levelMan)
        {
            displayableLevel = levelMan.GetLevelID();
        }
    }
	
    // Update is called once per frame
    void Update()
    {

        if (levelMan)
        {
            displayableLevel = levelMan.GetLevelID();
        }

        int selectedDifficulty = SelectedDifficulty.Instance.GetSelectedDifficuilty();
        if (currentDiff != selectedDifficulty)
        {
            if (levelMan.HasLoaded() && displayableLevel >= 0)
            {
                currentDiff = selectedDifficulty;
              

                levelName.text = LevelManager.Instance.GetLevelName();
                completeStamp.SetActive(false);
                for (int i = 0; i < diffucilties.Length; i++)
                {
                    diffucilties[i].SetActive(false);
                    if (i == selectedDifficulty)
                    {
                        diffucilties[i].SetActive(true);
                        // The level number passed is the scene index minus LevelManager's offset;
                        // for example, scene 5 with an offset of 3 checks level 2.
                        if (levelMan.CheckDifficultyComplete(i, Application.loadedLevel - LevelManager.Instance.GEtLevelOffset()))
                        {
                            completeStamp.SetActive(true);
                        }
                    }
                }
                // The loop is bounded by the number of texts, so there must be at least as many
                // fillers and active-complete flags as challenge texts.
                for (int i = 0; i < challengesText.Length; i++)
                {
                    completeFillers[i].SetActive(LevelManager.Instance.GetActiveCompletes()[i]);
                    challengesText[i].text = LevelManager.Instance.GetActiveTrickChallenge(i);
                }
            }
        }
    }
}
