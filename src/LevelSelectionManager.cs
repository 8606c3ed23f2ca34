/*
 * Drives the level browser: each frame it reads the slide the slider is heading to, and when the
 * center button is released on an unlocked level it records that level, saves, and swaps the
 * slider for the challenge panel. DisplayChallenges and HideChallengeDisplay toggle the same three
 * groups in opposite directions, and isFocused tracks which one is showing. The challenge list is
 * filled a frame later by a coroutine, and MainMenuManager also calls both methods directly
 * through the static Instance.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectionManager : MonoBehaviour {

	public static LevelSelectionManager Instance;
	public TouchButtonLogic centerButton; // center button displaying the current level selected
	public SlidesBuilder sliders; //the silder containing all levens
	public GameObject Challenges; // challenges gameobject
	public GameObject[] unFocusedObjects; // non challenge exlusive gameojects

	public GUIText currentVeiwedCompletion;
	private int currentVeiwedLevel;
	private bool isFocused;
	
	// Use this for initialization
	void  Start () {
		Instance = this;  
		// The first Update replaces this with the slider's target, so this start value only lasts
		// until then.
		currentVeiwedLevel = LevelManager.Instance.GEtLevelOffset();
		HideChallengeDisplay();
		
	}
	
	// Update is called once per frame
	void Update () {
		//get veiwed level
		
		currentVeiwedLevel = sliders.GetTargetSlide();
	
		if(centerButton.IsReleased() && !LevelManager.Instance.IsLevelLocked(currentVeiwedLevel)){
			GameEffectsManager.instance.SetLastVeiwedLevel(currentVeiwedLevel); //saved last level played or veiwed
			GameEffectsManager.instance.SaveData();
			
			//show challenges
			DisplayChallenges();
			isFocused = true;
		
		}
		else{

			 
		}
		
	}

	public void DisplayChallenges(){
		isFocused = true;
		//hide unfocuse objects
		ActiveUnFocued(false);
		
		//hide slides
		sliders.TurnOffSlide();
		
		//challegnes show
		Challenges.SetActive(true);
	
		// The preload index adds the level offset to the viewed slide, while completion and
		// challenges use the slide index as it is; for example, slide 3 with offset 2 preloads
		// level 5.
		LevelPreLoader.Instance.PreLoadLevel(currentVeiwedLevel+LevelManager.Instance.GEtLevelOffset());

		//completion
		currentVeiwedCompletion.text = LevelManager.Instance.GetLevelCompletion(currentVeiwedLevel).ToString("F1")+ "%";
		StartCoroutine(enumWaitFrameSetChallenges());
	}
	
	/// <summary>
	/// Waits to the end of the frame so the panel activated above has had a frame before
	/// ChallengeDisplay.Instance is asked to fill it.
	/// </summary>
	IEnumerator enumWaitFrameSetChallenges(){
		yield return new WaitForEndOfFrame();
		//unlocked challeneges
		ChallengeDisplay.Instance.SetChallenges(currentVeiwedLevel);
	}
	
	public void HideChallengeDisplay(){
	
		//show slides
		sliders.TurnOnSlide();

		isFocused = false;
		// hide unfocused
		ActiveUnFocued(true);
		//challenges off
		Challenges.SetActive(false);
		print("HideChallengeDisplay");
		
	}
	
	
	public bool IsFocused(){
		return isFocused;
	}
	
	void ActiveUnFocued(bool on){
		for (int i = 0 ,maxi = unFocusedObjects.Length; i < maxi ; i++) {
			unFocusedObjects[i].SetActive(on);
		}
	}
	
	
	
	public int GetCurrentViewedLEvel(){
		return currentVeiwedLevel;	
	}
	
}
