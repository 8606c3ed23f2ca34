/*
 * On start, shows the persistent data folder path in this object's GUIText and tints the text with
 * frameTest's colour.
 */
using UnityEngine;

public class EasySaveTest : MonoBehaviour {

	public Material frameTest;
	GUIText guitext;

	// Use this for initialization
	void Start () 
	{
		guitext = GetComponent<GUIText>();

		guitext.text = Application.persistentDataPath;

		guitext.color = frameTest.color;


	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	
}
