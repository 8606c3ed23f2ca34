/*
 * When the required touch button is released, calls LevelPreLoader.Instance.LoadLevel with no
 * level argument.
 */
using UnityEngine;
[RequireComponent(typeof(TouchButtonLogic))]
public class OnTouchLoadLevel : MonoBehaviour {
public string levelToLoad;
TouchButtonLogic button;
	// Use this for initialization
	void Start () {
	button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () {
		if(button.IsReleased())
		{
		    LevelPreLoader.Instance.LoadLevel();
		}
	}
}
