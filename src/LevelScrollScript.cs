/*
 * Moves this transform toward the selected target each frame. The up and down buttons step through
 * targets, and the select button zooms into the current poster. Selecting sets a zoom offset and
 * scale and hides the main menu and the other posters; a coroutine then scales the poster and
 * shows the level view, and the back button undoes this. isFinishedLerp blocks stepping and
 * selecting while a zoom runs, and canSwitch adds a 0.1 second pause after each step.
 */
using UnityEngine;
using System.Collections;

public class LevelScrollScript : MonoBehaviour {

	public float LerpSpeed = 3.0f;
	public float zoomLerpSpeed = 6.0f;

	public Transform[] targets;

	public Transform[] posters;

	int numOfSelections;

	public Transform thisTransform;

	Vector3 originalScale;

	public Vector3 scaleToLerpTo;
	Vector3 currentScale;

	bool isSelected;
	public Vector3 zoomPosToLerpTo;


	Vector3 zoomPos;

	public TouchButtonLogic posterSelect;
	public TouchButtonLogic posterUp;
	public TouchButtonLogic posterDown;


	public GameObject levelView;
	public TouchButtonLogic backButton;
	public GameObject mainMenu;
	/// <summary>
	/// Indexes both targets and posters, so posters needs at least as many entries as targets.
	/// </summary>
	int currentCenteredMenue;


	bool isFinishedLerp = true;

	bool canSwitch = true;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1.0f;
		thisTransform = transform;

		numOfSelections = targets.Length;

		levelView.SetActive (false);
		originalScale = gameObject.transform.localScale;
		currentScale = originalScale;

	}
	// Update is called once per frame
	void Update () {


		// The factor LerpSpeed times deltaTime moves a share of the remaining distance each frame.
		// For example, 3.0 at 60 fps covers 5 percent per frame, so the motion eases out.
		thisTransform.position = Vector3.Lerp (thisTransform.position, (targets[currentCenteredMenue].position + zoomPos), LerpSpeed * Time.deltaTime);
	
		if (canSwitch) {
			if (!isSelected) {
				if (isFinishedLerp) {

					

					if (posterDown.IsReleased ()) {


						print ("Button Released" + currentCenteredMenue);

						// Steps stop at the ends instead of wrapping, and the pause starts only
						// when a step happens.
						if (currentCenteredMenue < (numOfSelections - 1)) {
							StartCoroutine(enumHoldHit());
							currentCenteredMenue++;
						}


					} else if (posterUp.IsReleased ()) {
						print ("Button Released" + currentCenteredMenue);

						if (currentCenteredMenue > 0) {
							StartCoroutine(enumHoldHit());
								currentCenteredMenue--;
						}
					}

				}
			}
			}
		if (isFinishedLerp && !isSelected && posterSelect.IsReleased ()) {
			FlipSelection();
		}

		if (levelView.activeSelf) {
			// While the level view is open, the current index is passed to levelLaunchScript every
			// frame as the difficulty id.
			levelLaunchScript.instance.SetDifficultyID(currentCenteredMenue);
			if(isFinishedLerp && isSelected && backButton.IsReleased()){
				FlipSelection();
			}
		}
		
	}

	private void FlipSelection(){

		print ("B has been hit!");

		// The flag is toggled first, so the branch below applies the state being entered.
		isSelected = !isSelected;

		if(!isSelected){
			zoomPos = Vector3.zero;
			levelView.SetActive(false);
			mainMenu.SetActive(true);
			currentScale = originalScale;
			ReactivateMostPosters ();
		} else {
			zoomPos = zoomPosToLerpTo;
			mainMenu.SetActive(false);
			currentScale = scaleToLerpTo;
			DeactivateMostPosters (currentCenteredMenue);
		}

		if(isFinishedLerp){
		print ("Entering Coroutine in flip selection");
			StartCoroutine(enumLerpZoom ());
		}

	}

	IEnumerator enumHoldHit(){
		canSwitch = false;
		yield return new WaitForSeconds (0.1f);
		canSwitch = true;
	}

	IEnumerator enumLerpZoom(){
		isFinishedLerp = false;
		// Compares scale magnitudes and stops within 0.02, then snaps to the exact scale. The
		// level view is shown or hidden only after that.
		while ((Mathf.Abs(posters[currentCenteredMenue].localScale.magnitude - currentScale.magnitude) > 0.02f)) {

			posters[currentCenteredMenue].localScale = Vector3.Lerp(posters[currentCenteredMenue].localScale, currentScale, Time.deltaTime * zoomLerpSpeed);

			yield return new WaitForEndOfFrame();
				}

		posters[currentCenteredMenue].localScale = currentScale;
		levelView.SetActive(isSelected);

		isFinishedLerp = true;

		}

	void DeactivateMostPosters(int id){
		for (int i = 0; i < numOfSelections; i ++) {
			if(i != id){
				posters[i].gameObject.SetActive(false);
			}
		}
	}

	void ReactivateMostPosters(){
		for (int i = 0; i < numOfSelections; i ++) {
				posters[i].gameObject.SetActive(true);
		}
	}
}
