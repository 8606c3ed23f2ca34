/*
 * Shows one help page at a time and steps left or right when an arrow button is released. After
 * each flip, canFlip stays false for 0.2 seconds of real time so that one press cannot flip twice.
 */
using UnityEngine;
using System.Collections;

public class HelpPageSelection : MonoBehaviour {


	public TouchButtonLogic leftArrow;
	public TouchButtonLogic rightArrow;
	public GameObject[] pages;
	public GameObject[] selectionCovers;

	private int currentSelection;
	private int numOfPages;

	private bool canFlip = true;
	
	// Use this for initialization
	void Start () {
		numOfPages = pages.Length;
	}
	
	// Update is called once per frame
	void Update () {

		if (canFlip) {
						if (leftArrow.IsReleased ()) {
				MenuFX.Instance.PlaySound(3);
								Debug.LogError ("LEFT");
						FlipLeft ();
						canFlip = false;

						StartCoroutine(enumHitHold ());							
				} else if (rightArrow.IsReleased ()) {
					MenuFX.Instance.PlaySound(3);
								Debug.LogError ("RIGHT");
						FlipRight ();
						canFlip = false;
						StartCoroutine(enumHitHold ());
				}
		}
	}

	private IEnumerator enumHitHold (){

		// Real time is used, so the lockout still ends while Time.timeScale is 0.
		float start = Time.realtimeSinceStartup;
		float timeToWait = 0.2f;
		while (Time.realtimeSinceStartup < (start + timeToWait)) {
			yield return null;
		}
		canFlip = true;
		yield return null;
		}

	private void FlipRight(){
		currentSelection ++;
		// Clamps at the ends without refreshing the pages. For example, with 3 pages a flip right
		// from index 2 counts up to 3, is set back to 2 and returns.
		if (currentSelection >= numOfPages) {
			currentSelection = (numOfPages - 1);
			return;
		}
		EnableSelected (pages, currentSelection);		
	}

	private void FlipLeft(){
		currentSelection --;
		if (currentSelection < 0) {
			currentSelection = 0;
			return;
		}
		EnableSelected (pages, currentSelection);
	}

	private void EnableSelected(GameObject[] objects, int selection){
		int length = objects.Length;
		for (int i = 0; i < length; i ++) {
			if(i == selection)
				objects[i].SetActive(true);
			else 
				objects[i].SetActive(false);
		}
	}

}
