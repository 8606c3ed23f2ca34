/*
 * Reloads scene 0 from Awake whenever a scene starts without a LevelManager instance; the other
 * methods are empty.
 */
using UnityEngine;

public class LoadMainAtuo : MonoBehaviour {

	/// <summary>
	/// JUST A TEST HACK TO AUTOLOAD THE LOG INTRO WHEN PLYING FROM WRONG SCENE
	/// </summary>
	
	// Use this for initialization
	void Awake () {
	
		if(!LevelManager.Instance){
				Application.LoadLevel(0);
		}		
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
