/*
 * When the button is released, asks PauseControl to restart; unlike the reload button, it plays no
 * sound.
 */
using UnityEngine;

public class RestartOnTouch : MonoBehaviour {
TouchButtonLogic button;
	// Use this for initialization
	void Start () {
	button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () {
		if(button.IsReleased())
		{
			PauseControl.Instance.Restart();
		}
	}
}
