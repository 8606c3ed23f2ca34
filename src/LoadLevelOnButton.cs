/*
 * When the required touch button is released, asks the LevelPreLoader singleton to prepare
 * levelToLoad and then load it.
 */
using UnityEngine;

[RequireComponent(typeof(TouchButtonLogic))]
public class LoadLevelOnButton : MonoBehaviour {
	TouchButtonLogic button;
	public int levelToLoad;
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
			LevelPreLoader.Instance.PreLoadLevel(levelToLoad);
			LevelPreLoader.Instance.LoadLevel();
		}
	}
}
