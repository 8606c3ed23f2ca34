/*
 * Builds the on-screen text for the current trick combo from AddTrick, AddStateTrick, AddSpin and
 * AddStateSpin, and redraws it each frame in SetDisplay. currentTrick holds the newest entry,
 * currentTrickCombo the earlier ones, and fullTrick their join. After a landing, EndCombo checks
 * the trimmed text with LevelManager, shows a landed message on success and fades the text out. A
 * trick added within 0.2 seconds cancels that fade, and endCombo makes the next added trick start
 * from empty text.
 */
using UnityEngine;
using System.Collections;

public class trickSting : MonoBehaviour {

	public Motion motion;
	public int smallFontSize;
	public int largeFontSize;

	public string currentTrickCombo;
	public string fullTrick;

	public int MaxCharacters = 30;
	public int charsTillSpace = 20;

	public  enum eState {
		eEndTrick,
		eFakie,
		ETricking,
	};

	public  enum eEvent {
		eEnter,
		eIdle,
		eExit,
	};
	public  enum eStateChangeEvent {
		eEnter,
		eIdle,
	};

	private bool endCombo;

	private static bool fadingText;
	public float textFadeSpeed = 1.0f;
	public float timeToEndCombo = 0.5f;
	private float timeAddedNewTrick = 0.0f;
	private string lastLandedTrick;

	private string currentTrick;
	private string currentFullTrick;
	private string fakieText;

	public string spinText;
	public GUIText DisplayText;
	private int numberOfLines = 1;
	public static trickSting Instance = null;
	private float timeSinceAddedCombo;
	private float addTrickWaitTime = 0.2f;
	private bool addedTrick;

	private int trickCount;

	private Color defualtColor;

	public GUIText landedText;

	private bool fadingLandText;
	private IEnumerator challengeLandedRoutine;
	private bool singleSpinAdded;
	private string lastSpin;
	private bool lastStateGrinding;
	private string line1;
	private string line2;
	private bool stateTrickAdded;
	private bool hasCheckedTrick;

	private eState currentState;
	private eState lastState;
	private eEvent currentEvent;
	private eEvent lastEvent;
	private eStateChangeEvent currentStateEvent;
	private eStateChangeEvent lastStateEvent;

	// Use this for initialization
	void Start () {
		Instance = this;
		defualtColor = DisplayText.color;

		fullTrick = null;
		currentTrickCombo = null;
		spinText = null;
		timeAddedNewTrick = 1.0f;

		endCombo = false;

		DisplayText.text = null;

		lastSpin = null;
	}
	
	void OnDisable(){
		StopAllCoroutines ();
	}
	
	// Update is called once per frame
	void Update () {
		
		float stateChangeTime = motion.GetTimeStateChange ();
		bool isAir = motion.IsAir ();
		if (motion.IsGrinding ()) {
			lastStateGrinding = true;
			
		} else if (!isAir && stateChangeTime > 0.1f) {
			lastStateGrinding = false;
		}

		SetDisplay ();

		// A combo can end only while grounded, at least 0.2 seconds after the last added trick and
		// not IsDoubleTires. EndCombo also needs 0.1 seconds grounded, forward motion and no
		// finished combo, and hasCheckedTrick keeps it to one call until an Add method clears it.
		if (motion.IsGrounded () && ((Time.timeSinceLevelLoad - timeAddedNewTrick) > 0.2f) && !motion.IsDoubleTires ()) {
			currentState = eState.eEndTrick;
			UpdateState ();
			if(!hasCheckedTrick && motion.GetTimeGrounded() > 0.1f && motion.IsMovingForwards() && !endCombo){
				hasCheckedTrick = true;
				EndCombo ();
			}
			
			if(currentEvent == eEvent.eEnter)
				currentEvent = eEvent.eIdle;
		} else {
			currentState = eState.ETricking;
		}

		// The event is reset to eIdle every frame, and UpdateState sets eEnter only on a frame
		// where currentState differs from lastState.
		currentEvent = eEvent.eIdle;
		UpdateState ();
	}

	/// <summary>
	/// Puts the spin's text into currentTrick. With no combo text it is appended directly. After a
	/// spin, or once after a state trick, it is joined with " - ". Otherwise it goes in front of
	/// the current trick, so 180 before X gives "180 X", unless a spin was already added since the
	/// last trick.
	/// </summary>
	public void AddSpin(int spin){

		hasCheckedTrick = false;
		string s = spin.ToString ();
		// A zero spin returns here, after hasCheckedTrick has already been cleared.
		if (s == null || s == "0") {
			return;
		}
		
		spinText = s;

			if (fullTrick == string.Empty || fullTrick == null) {
				print ("1");
				currentTrick += spinText;
			} else if (fullTrick == lastSpin) {
				print ("2");
				currentTrick += " - " + spinText;
			} else if (stateTrickAdded) {
				print ("3");
				currentTrick += " - " + spinText;
				stateTrickAdded = false;

			} else {
				print ("4");
				if (!singleSpinAdded) {
					currentTrick = spinText + " " + currentTrick;
				}

				else {
					currentTrick += " - " + spinText;
				}

			
			}

			lastSpin = spinText;
			singleSpinAdded = true;
			// Setting trickCount to 1 lets SetDisplay build fullTrick even before any trick has
			// been added.
			trickCount = 1;


		spinText = null;

	}

	/// <summary>
	/// Unlike AddSpin, this always appends with " - ", whatever is already shown.
	/// </summary>
	public void AddStateSpin(int spin){
		
		hasCheckedTrick = false;

		string s = spin.ToString ();
		if (s == null || s == "0") {
			return;
		}
		
		spinText = s;

		Debug.LogError ("STATE SPIN");
			currentTrick += " - " + spinText;
			lastSpin = spinText;
			singleSpinAdded = true;
			trickCount = 1;


		spinText = null;
		
	}

	public void AddTrick(string trick){

		singleSpinAdded = false;
		stateTrickAdded = false;
		hasCheckedTrick = false;
		if (endCombo) {
			fullTrick = null;
			currentFullTrick = null;
			currentTrick = null;
			addedTrick = false;
			currentTrickCombo = null;
			DisplayText.text = null;
			endCombo = false;
		}

		// The trick is added only after motion's time since the last state change reaches 0.2
		// seconds, and each call starts its own wait.
		StartCoroutine (enumWaitForStateTimeToAddTrick (trick));
		
	}

	public void AddStateTrick(string trick){

		stateTrickAdded = true;
		singleSpinAdded = false;
		hasCheckedTrick = false;
		if (endCombo) {
			fullTrick = null;
			currentFullTrick = null;
			currentTrick = null;
			addedTrick = false;
			currentTrickCombo = null;
			DisplayText.text = null;
			endCombo = false;
		}


		// A non-null trick moves the current entry into the combo, followed by " - " when text is
		// already shown, and then becomes the new current entry. A null trick only folds the
		// current entry into the combo.
		if (trick != null) {
			if (fullTrick == string.Empty || fullTrick == null) {
					currentTrickCombo += currentFullTrick;
			} else {
				print (fullTrick);
				print ("ADSADA");
				currentTrickCombo += currentFullTrick + " - ";
				}
			
			
			currentFullTrick = null;
			timeAddedNewTrick = Time.timeSinceLevelLoad;
				print ("adding: " + trick);
				currentTrick = trick;
				addedTrick = true;
				trickCount++;
			
			
		} else {
			
			currentTrickCombo += currentFullTrick;
			currentTrick = trick;
			currentFullTrick = null;
		}
		
	}

	IEnumerator enumWaitForStateTimeToAddTrick(string trick){

		while (motion.GetTimeStateChange () < 0.2f)
			yield return null;

		// For example, with "A" shown, currentTrickCombo null and currentFullTrick "A", adding "B"
		// makes the combo "A - ", and the next SetDisplay shows "A - B".
		if (fullTrick == string.Empty || fullTrick == null) {
			currentTrickCombo += currentFullTrick;
		} else {
			print (fullTrick);
			currentTrickCombo += currentFullTrick + " - ";
		}

		currentFullTrick = null;
		timeAddedNewTrick = Time.timeSinceLevelLoad;
		currentTrick = trick;
		addedTrick = true;
		trickCount++;
	}

	private void SetDisplay(){

		// With trickCount 0, fullTrick keeps its previous value instead of being rebuilt.
		currentFullTrick = currentTrick;
		
		if(trickCount > 0)
		fullTrick = currentTrickCombo + currentFullTrick;
		
		
		if (fullTrick != null) {
			DisplayText.color = defualtColor;
		}
		DisplayText.text = fullTrick;

		numberOfLines = 1;

		if (fullTrick != null && fullTrick.Length > MaxCharacters) {
			string[] split = fullTrick.Split (" "[0]);
			int length = 0;
			int arrayLength = split.Length;
			line1 = null;
			line2 = null;

			// Word lengths are summed without spaces. Words go to line1 while the running total
			// stays under MaxCharacters, and all later words go to line2. With MaxCharacters 30
			// and words of 12, 10 and 9 letters, the totals 12, 22 and 31 put the third word on
			// line2. A text over 30 characters whose letters alone stay under 30 keeps one line.
			for(int i = 0; i < arrayLength; i++){
				length += split[i].Length;
				if(length < MaxCharacters){
					line1 += split[i] + " ";

				} else {
					numberOfLines++;
					line2 += split[i] + " ";
				}
			}
		}
		
		if (numberOfLines > 1) {
			DisplayText.text = line1 + "\n" + line2;
			DisplayText.fontSize = smallFontSize;
		} else {
			DisplayText.fontSize = largeFontSize;
		}
	}

	private void UpdateState(){
		
		if (lastState != currentState) {
			lastState = currentState;
			currentEvent = eEvent.eEnter;
		}
	}

	private void EmptyTricks(){
		fullTrick = null;
		DisplayText.color = defualtColor;
		numberOfLines = 1;
	}

	public void Reset(){
		trickCount = 0;
		currentFullTrick = null;
		currentTrick = null;
		spinText = null;
		fakieText = null;
		currentTrickCombo = null;
		fullTrick = null;
		fadingText = false;
		endCombo = false;
		DisplayText.color = defualtColor;
	}

	public void ConsolidateTrick(){
	}

	public void EndCombo(){
		singleSpinAdded = false;
		StartCoroutine (enumEndCombo ());
	}

	IEnumerator enumEndCombo(){
		float currentTime = Time.time;
		
		// Waits up to 0.3 seconds and leaves early if motion stops reporting grounded; the trick
		// is checked in both cases.
		while (Time.time - currentTime < 0.3f) {
			
			if (!motion.IsGrounded())
				break;
			
			yield return null;
		}

		CheckTrickComplete ();
	}

	private void CheckTrickComplete(){
		if (fullTrick != null) {

			lastLandedTrick = fullTrick;
			lastSpin = null;
			lastLandedTrick = lastLandedTrick.Trim ();
			print ("CHECK TRICK: " + lastLandedTrick);
			if (LevelManager.Instance.CheckLandedTrick (lastLandedTrick)) {
				print ("TRICK LANDED");
				RunChallengeLanded ();
			}

			StartCoroutine (enumFadeText ());
		}
	}
	
	IEnumerator enumFadeText(){
		
		Color color = DisplayText.color;
		color.a = 1.0f;
		fadingText = true;
		bool interupted = false;
		endCombo = true;
		// Alpha falls by textFadeSpeed times deltaTime per frame, which takes about one second at
		// speed 1. A trick added within 0.2 seconds stops the fade and keeps the combo data, and
		// in either case EmptyTricks then restores the colour.
		while (color.a >= 0f) {
			
			if((Time.timeSinceLevelLoad - timeAddedNewTrick < 0.2f)){
				interupted = true;

				print ("BREAK FADE");
				break;
			}
			color.a -= (textFadeSpeed * Time.deltaTime);
			DisplayText.color = color;

			
			yield return new WaitForEndOfFrame();
		}
		
		if (!interupted) {
			trickCount = 0;
			currentFullTrick = null;
			currentTrick = null;
			spinText = null;
			fakieText = null;
			currentTrickCombo = null;
			fullTrick = null;
			fadingText = false;
			endCombo = false;
		}

		EmptyTricks ();
		yield return null;
	}

	public string GetLastLandedTrick(){
		return lastLandedTrick;
	}

	private bool InteruptTrickEnd(){
		if (trickCount == 0) {
			return false;
		} else {
			return true;
		}
		
	}



	public void RunChallengeLanded(){


		// Stops and clears a landed message that is still fading, so only one runs at a time.
		if (fadingLandText) {
			StopCoroutine(challengeLandedRoutine);
			fadingLandText = false;
			landedText.text = null;
		}

		challengeLandedRoutine = enumChallengeLanded ();
		StartCoroutine (challengeLandedRoutine);
	}

	IEnumerator enumChallengeLanded(){
		fadingLandText = true;

		landedText.text = "Trick Landed!";
		MenuFX.Instance.PlaySound (4);
		Color color = landedText.color;
		color.a = 1.0f;
		while (color.a >= 0f) {
			
			
			landedText.color = color;
			color.a -= (textFadeSpeed * Time.deltaTime);
			
			
			
			yield return new WaitForEndOfFrame();
		}
		fadingLandText = false;
		landedText.text = null;
	}
}
