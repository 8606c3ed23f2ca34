/*
 * While motion reports being in the air, each frame puts every transform under the back wheel on
 * pegslayer while the smith button is held and on wheelslayer otherwise, and does the same for the
 * front wheel with the feeble button. On the ground the layers keep their last values.
 */
using UnityEngine;

public class GrindManager : MonoBehaviour {
	public static GrindManager Instance;
	
	public GameObject frontWheel;
	public GameObject backWheel;

	public int wheelslayer = 12;
	public int pegslayer = 8;
	Transform[] frontWheelObjs;
	Transform[] backWheelObjs;

	private Motion motion;

	// Use this for initialization
	void Start () {
		Instance = this;
		motion = GetComponent<Motion> ();

		// These arrays are filled once. GetComponentsInChildren also returns the wheel object's
		// own transform, so its layer switches too.
		frontWheelObjs = frontWheel.GetComponentsInChildren<Transform> ();
		backWheelObjs = backWheel.GetComponentsInChildren<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (motion.IsAir()) {
						if (HudInputManager.Instance.SmithButtonHold ()) {
				SetLayerForAll(backWheelObjs, pegslayer);
			} else {
				SetLayerForAll(backWheelObjs, wheelslayer);
			}

			if (HudInputManager.Instance.FeebleButtonHold ()) {
								SetLayerForAll (frontWheelObjs, pegslayer);
						} else {
				SetLayerForAll(frontWheelObjs, wheelslayer);
			}

		}
	}

	private void SetLayerForAll(Transform[] objects, int newLayer){
		int length = objects.Length;
		for (int i = 0; i < length; i ++) {
			objects[i].gameObject.layer = newLayer;		
		}

	}
}
