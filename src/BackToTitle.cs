/*
 * Each frame, once the sibling TouchButtonLogic reports a release, plays menu sound 0 and returns
 * the main menu to its title page.
 */
using UnityEngine;

public class BackToTitle : MonoBehaviour {

	private TouchButtonLogic button;
	// Use this for initialization
	void Start () 
	{
	button = GetComponent<TouchButtonLogic>();	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (button.IsReleased())
		{
			
			MenuFX.Instance.PlaySound(0);
			MainMenuManager.Instance.ShowTitlePage();
		}
	}
}
