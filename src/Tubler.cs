using UnityEngine;

public class Tubler : MonoBehaviour{

	public static Tubler Instance;

	//_______________________________________
	// detection
	public TouchButtonLogic hitButton;
	public TouchButtonLogic holdButton;
	public touchButtonSqueeze squeezer;

	// Gets the tumbler of the camera
	public Transform camTumblerGyro;

	// Origin to tumble around
	public Transform tumbleOrigin;
	//_______________________________________

	//_______________________________________
	// Cofigurable variables
	public float tumbleSpeed;
	public float tumbleLerp;
	public float returnLerp;
	public float zoomSpeed;
	//_______________________________________

	// Enter hit to set enterPos to hitPos then go to tumbling
	bool enterHit;

	// Position of the mouse when tumbler was hit
	Vector2 holdPos;

	Vector2 lastPos;

	bool isHolding;
	Vector2 targetDelta;

	public float hitTimeMax = 0.2f;
	public float timeSinceHit;
	
	CameraMover camMover;

	void Start () {
		Instance = this;

		camMover = CameraMover.Instance;
	}

	Vector2 delta;
	void Update () {

		float dTime = Time.deltaTime;

		if (Input.touches.Length <= 1) {

		//----------------------------------------------------------
		// If you just began hitting the tumbler button
		if (hitButton.IsHit ()) {
			if (!enterHit) {
				timeSinceHit = 0;
				holdPos = hitButton.GetHitPos ();
				lastPos = holdPos;
				targetDelta = Vector2.zero;

				enterHit = true;
				isHolding = true;
				return;
			}
		} 
		// Starts the tumbling if you are holding the tumbler SEPARATE from hit detection
		else {
			// If the Tumbler is being touched
			if (isHolding) {
				//----------------------------------------------------------
				// FREE LOOK THE CAMERA With the new hold position, smoothing delta values from x and y axes to create a 
				// nice smooth camera move on the sphere

				if (holdButton.IsHeld ()) {
					holdPos = holdButton.GetHoldPos ();

					// Returns the change in x and y from the last frame on your finger
					delta = holdPos - lastPos;

					// Sets the delta to be configurable by inspector
					delta *= tumbleSpeed * dTime;

					// Sets the current hold position to the last hold position
					lastPos = holdPos;

					// Lerps the target delta towards the change in deltas and tumbles the camera
					targetDelta = Vector2.Lerp (targetDelta, delta, tumbleLerp * dTime);
					camMover.AddRotationY (targetDelta.x);
					camMover.AddRotationX (-targetDelta.y);
				} else {
					isHolding = false;
				}
			// If the tumbler is not being touched, reset positions
			} else {
				lastPos = Vector2.zero;
				holdPos = Vector2.zero;

				// Set this to be reset for next time you hit the tumbler
				enterHit = false;
				isHolding = false;
			}
		}

			// does a quick hit detect for "hiding" the pop menu
			// essentially gets close to CUSTOM UI EXPERIENCE!
			if (timeSinceHit <= hitTimeMax) {
				if (hitButton.IsReleased ()) {
					print ("HIT2");
					PopMenuControls.Instance.HideAll ();

					// Sets the time to something bigger than can be reached within hitTimeMax
					// Basically makes PopMenuControls hide all from the release but then kills 
					// the tap everytime after the release
					timeSinceHit = hitTimeMax + 1;
				}
			}
		
	} else {
			// *** ZOOM *** 
			Zoom ();
		}

		timeSinceHit += dTime;
	}

	// CONFIGURABLE
	// Zooms the camera towards the origin Gyro
	private void Zoom () {
		// Gets the amount of change in the pinch this last frame was
		Vector3 deltaSqueeze = squeezer.GetDelta ();

		float squeezeDist = deltaSqueeze.magnitude * squeezer.GetDir ();

		// multiplies so can be configurable
		squeezeDist *= zoomSpeed * Time.deltaTime;

		// Moves the camera based off the total change from last frame
		camMover.AddDistance (squeezeDist);
	}

	// REDUNDANT
	public void SetTumbleTarget (Transform newTarget) {
		tumbleOrigin = newTarget;
	}
}
