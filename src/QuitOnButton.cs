/*
 * Quits the application when the sibling TouchButtonLogic, found in Start, reports a release.
 */
using UnityEngine;

public class QuitOnButton : MonoBehaviour {
TouchButtonLogic button;
	// Use this for initialization
	void Start () {
	button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () {
		if(button.IsReleased())
		{
		  Application.Quit();
		}
	}
}
