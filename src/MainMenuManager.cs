/*
 * Switches the title page, level browser and black cover on and off. On Start it returns to scene
 * 0 when there is no LevelManager in scene 0 or 1. After five seconds of play it shows the
 * browser, or the title page when the last loaded level was painterLevelNum. Before that it runs a
 * coroutine that briefly opens and closes the challenge panel behind the black cover and then
 * shows the title page. LoadLevelCover, ShowLevelsSelect and ShowTitlePage are the public
 * switches.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour {

	///<sumary>
	/// manage transitions means in page.
	///</sumary>
	
	public static MainMenuManager Instance;

	//size elemnets
	public GameObject titlePage;
	public GameObject levelSelect;
	public GameObject blackCover;
	public int painterLevelNum = 32;
	
	private LevelManager levelMan;
	
	// Use this for initialization
	void OnEnable () {
	Instance = this;
	levelMan = LevelManager.Instance;
		
	}

	void OnDisable(){
		StopAllCoroutines();
	}

	public void LoadLevelCover(){
		// called by level pre recorder to switch to block screen during load
			titlePage.SetActive(false);
			levelSelect.SetActive(false);
			blackCover.SetActive(true);
	}
	

	void Start () {

		//see how we got in this sceen
		if(!levelMan && Application.loadedLevel < 2){ //load the level from a bad location
				Application.LoadLevel(0);		
				return;
		}
		// Time.time counts from app start, so a value past 5 means the menu is not being reached
		// in the first seconds of the run.
		if(Time.time > 5f){
            if (LevelPreLoader.Instance.GetLastLoadedLevel() != painterLevelNum) { //hacky way to stop loading a bad frame if is level 32
                titlePage.SetActive(false);
                levelSelect.SetActive(true);
                blackCover.SetActive(false);
            }
            else
            {
                titlePage.SetActive(true);
                levelSelect.SetActive(false);
                blackCover.SetActive(false);
            }
		}
		else{
			StartCoroutine(enumWaitForLaodHack());	
		}
	
	}


	IEnumerator enumWaitForLaodHack(){
		//wait fo the level select to load and then load the leve
		blackCover.SetActive(true);
		titlePage.SetActive(false);
		levelSelect.SetActive(true);
	
		yield return new WaitForEndOfFrame();
		//unlocked challeneges
		LevelSelectionManager.Instance.DisplayChallenges();
		
		// The cover stays on for these three seconds while the challenges are shown and then
		// hidden.
		yield return new WaitForSeconds(3f);
		LevelSelectionManager.Instance.HideChallengeDisplay();
		
		yield return new WaitForEndOfFrame();

		
		blackCover.SetActive(false);
		levelSelect.SetActive(false);
		titlePage.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowLevelsSelect(){
		titlePage.SetActive(false);
		levelSelect.SetActive(true);	
		
	}
	public void ShowTitlePage(){
		titlePage.SetActive(true);
		levelSelect.SetActive(false);		
	
	}
	
}
