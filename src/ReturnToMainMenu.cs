/*
 * When the button is released, hides the optional pause menu, queues scene index 2 with
 * PreLoadLevel, and then calls LoadLevel.
 */
using UnityEngine;

public class ReturnToMainMenu : MonoBehaviour {
TouchButtonLogic button;
public GameObject pauseMenu;
int mainMenuID = 2;
	// Use this for initialization
	void Start () {
	button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () {
		if(button.IsReleased())
		{
		    if(pauseMenu)
		    {
			pauseMenu.SetActive(false);
		    }
			LevelPreLoader.Instance.PreLoadLevel(mainMenuID);
			LevelPreLoader.Instance.LoadLevel();
		}
	}
}
