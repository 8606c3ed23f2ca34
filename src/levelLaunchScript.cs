/*
 * Runs the level-select screen. It collects every TouchButtonLogic under this object as level
 * buttons and remembers the index of the last one released. When the play button is released, it
 * turns off the buttons through GameEffectsManager and has LevelPreLoader load the level picked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 
/// Manages the launch script for a level
/// </summary>

public class levelLaunchScript : MonoBehaviour {

    public static levelLaunchScript instance; //Used for other sscripts to access this script
    public TouchButtonLogic[] levelButtons; //Level button logics
    public TouchButtonLogic playButton; //Button logic refernence

    int difficultyID; //Difficulty ID , 0= easy
    int numOfLevels; //Number of levels
    int selectedLevelID; //Path that was selected

	void Start () 
    {
        instance = this; //Set instance

        //Get level buttons
        levelButtons = gameObject.GetComponentsInChildren<TouchButtonLogic>();
        numOfLevels = levelButtons.Length;
	}

	void Update () 
    {
        //For each level button
        for (int i = 0; i < numOfLevels; i++)
        {
            if(levelButtons[i].IsReleased()) //If level button was hit
            {
                // If several buttons are released in the same frame, the highest index wins.
                selectedLevelID = i; //Set selected path
            }
        }

        //If play button was hit
        if (playButton.IsReleased())
        {
            GameEffectsManager.instance.EnableButtons(false); //Disable level select buttons

            //Load level 
            LevelPreLoader.Instance.PreLoadLevel(LevelManager.Instance.GEtLevelOffset() + selectedLevelID);
            LevelPreLoader.Instance.LoadLevel();
            
        }
	}

    /// <summary>
    /// Sets the selected difficulty ID
    /// </summary>
    public void SetDifficultyID(int id)
    {
        difficultyID = id;
    }

}
