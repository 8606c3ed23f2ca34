using UnityEngine;

public class XoutHelp : MonoBehaviour {

	private TouchButtonLogic button;

	// Use this for initialization
	void Start () {
		button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(button.IsReleased()) {
			MenuFX.Instance.PlaySound(3);
			PauseControl.Instance.ShowHelp(false);
		}
	
	}
}
