/*
 * Steps through a ring of camera viewpoints with left and right buttons, wrapping at both ends.
 * Each change updates the part label, moves CameraMover to the new view and calls
 * ColorMixer.SetPart with the same index, so viewpoint order must match the material order.
 * Presses are ignored until timeHitWait seconds have passed since the last change.
 */
using UnityEngine;

public class PartsButtons : MonoBehaviour {

	public TouchButtonLogic leftButton;
	public TouchButtonLogic rightButton;
	public GUIText partName;
	public Transform listCenter;
	public GameObject cameraPositions;

	Transform[] veiwTranforms;

	int currentTargetIndex;
	int lastTargetIndex;

	CameraMover cam;

	public int listSize = 22;

	public float timeHitWait = 0.3f;
	float timeSinceHit;

	void Start () {
		cam = CameraMover.Instance;

		currentTargetIndex = 0;

		veiwTranforms = new Transform[listSize];

		Transform[] tempTrans = cameraPositions.GetComponentsInChildren<Transform> ();

		for(int i = 0; i < veiwTranforms.Length; i++){
			// Index 0 of GetComponentsInChildren is cameraPositions itself, so the list starts at
			// i+1 and needs at least listSize descendants.
			veiwTranforms[i] = tempTrans[i+1];
		}

		lastTargetIndex = currentTargetIndex;
		partName.text = veiwTranforms [currentTargetIndex].name;
		cam.SetLastTarget (veiwTranforms [currentTargetIndex]);
	}
	
	void Update () {
		if (timeSinceHit > timeHitWait) {
			if (leftButton.IsReleased ()) {
				currentTargetIndex--;
				
				if (currentTargetIndex < 0) {
					currentTargetIndex = listSize - 1;
				}

				cam.ReturnOffset ();
				timeSinceHit = 0;
				
			} else if (rightButton.IsReleased ()) {
				currentTargetIndex++;
				
				if (currentTargetIndex > listSize - 1) {
					currentTargetIndex = 0;
				}
				
				cam.ReturnOffset ();
				timeSinceHit = 0;
			} 
		}

		// If the current index has changedm alter parts with it
		if (currentTargetIndex != lastTargetIndex) {
			partName.text = veiwTranforms [currentTargetIndex].name;
			cam.SetTarget (veiwTranforms [currentTargetIndex]);

			lastTargetIndex = currentTargetIndex;
			timeSinceHit = 0;

			ColorMixer.Instance.SetPart(currentTargetIndex);
		}

		timeSinceHit += Time.deltaTime;
	}
}
