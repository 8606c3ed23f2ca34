/*
 * Quits the app when a press that began on the attached touch button is released; if the button
 * stops being held without a release, the press is dropped.
 */
using UnityEngine;

[RequireComponent(typeof(TouchButtonLogic))]
public class CloseAppOnButton : MonoBehaviour {
	
	TouchButtonLogic button;
	bool isHit;
	
	// Use this for initialization
	void Start () 
	{
		button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(button.IsHit())
		{
			isHit = true;
		}
		
		if(isHit)
		{
			if(button.IsReleased())
			{
				Application.Quit();
			}
			else if(!button.IsHeld())
			{
				isHit = false;
			}
		}
		
	}
}
