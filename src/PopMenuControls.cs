using UnityEngine;
using System.Collections;

public class PopMenuControls : MonoBehaviour {

	public static PopMenuControls Instance;

	// bounds for swipe up or down
	public float minSwipeSpeed;

	//_______________________________________
	// MOVEMENT 
	public Transform bottomArea;
	Vector3 bottomAreaActivePos;
	public Transform bottomAreaHidePos;

	public Transform topArea;
	Vector3 topAreaActivePos;
	public Transform topAreaHidePos;

	public Transform leftArea;
	Vector3 leftAreaActivePos;
	public Transform leftAreaHidePos;

	public Transform rightArea;
	Vector3 rightAreaActivePos;
	public Transform rightAreaHidePos;

	public float moveLerpSpeed = 6;
	bool hiding;
	//_______________________________________

	//_______________________________________
	// Resetness of variables if PopMenu is oversensitive
	// to click and its reset button
	float timeSinceHit;
	float errorTime = 0.2f;
	//_______________________________________

	//_____________________________
	// Slider bounds detection

	// Good distance of error allowance to make "positional drag" mixing more fluid
	public float distToActivateButton = 1;

	public MySlider LightnessSlider;
	public MySlider HueSlider;
	public MySlider saturationSlider;
	//_____________________________

	void Start () {
		Instance = this;

		bottomAreaActivePos = bottomArea.position;
		topAreaActivePos = topArea.position;
		leftAreaActivePos = leftArea.position;
		rightAreaActivePos = rightArea.position;
		StartCoroutine (enumHideAllWait ());
	}

	IEnumerator enumHideAllWait () {

		yield return new WaitForEndOfFrame ();
		HideNow();
	}
	
	void Update () {
		// Moves the pop menu to desired positions
		if (!hiding) {
			topArea.position = Vector3.Lerp (topArea.position, topAreaActivePos, moveLerpSpeed * Time.deltaTime);
			leftArea.position = Vector3.Lerp (leftArea.position, leftAreaActivePos, moveLerpSpeed * Time.deltaTime);
			rightArea.position = Vector3.Lerp (rightArea.position, rightAreaActivePos, moveLerpSpeed * Time.deltaTime);
			bottomArea.position = Vector3.Lerp (bottomArea.position, bottomAreaActivePos, moveLerpSpeed * Time.deltaTime);
		} else {
			bottomArea.position = Vector3.Lerp (bottomArea.position, bottomAreaHidePos.position, moveLerpSpeed * Time.deltaTime);
			topArea.position = Vector3.Lerp (topArea.position, topAreaHidePos.position, moveLerpSpeed * Time.deltaTime);
			leftArea.position = Vector3.Lerp (leftArea.position, leftAreaHidePos.position, moveLerpSpeed * Time.deltaTime);
			rightArea.position = Vector3.Lerp (rightArea.position, rightAreaHidePos.position, moveLerpSpeed * Time.deltaTime);
		}


		timeSinceHit += Time.deltaTime;
	}
	
	public void HideAll () {
		if (timeSinceHit > errorTime) {
			timeSinceHit = 0;

			if (!hiding) {
				// Disables all swatch select UI objects in the children
				BroadcastMessage ("SetSlidersActive", false);
				CameraMover.Instance.SetShowCase (true);
				ColorMixer.Instance.SetShowCase (true);
				hiding = true;
			} else {
				// Enables all swatch select UI objects in the children
				BroadcastMessage ("SetSlidersActive", true);
				CameraMover.Instance.SetShowCase (false);
				ColorMixer.Instance.SetShowCase (false);
				hiding = false;
			}
		}
	}

	public void HideNow () {
		if (!hiding) {
			
			// Disables all swatch select UI objects in the children
			BroadcastMessage("SetSlidersActive", false);
			CameraMover.Instance.SetShowCase (true);
			ColorMixer.Instance.SetShowCase (true);
			hiding = true;
		} else {
			// Enables all swatch select UI objects in the children
			BroadcastMessage ("SetSlidersActive", true);
			CameraMover.Instance.SetShowCase (false);
			ColorMixer.Instance.SetShowCase (false);
			hiding = false;
		}
	}

	public void ShowCase (bool on) {
		if (hiding != on)
			HideAll ();
		CameraMover.Instance.SetShowCase (on);
	}
	
	public bool IsShowCasing () {
		return (hiding);
	}
}
