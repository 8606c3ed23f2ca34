/*
 * On touch release, plays menu sound 3 and loads the scene whose build index is one above the
 * current one.
 */
using UnityEngine;

public class OnTouchLoadNextLevel : MonoBehaviour {
	TouchButtonLogic button;
	
	
	// Use this for initialization
	void Start () 
	{
		button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(button.IsReleased())
		{
			MenuFX.Instance.PlaySound(3);

		 	LevelPreLoader.Instance.PreLoadLevel(Application.loadedLevel + 1);
			LevelPreLoader.Instance.LoadLevel();
		}
	}
}
