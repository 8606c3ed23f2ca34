/*
 * While fewer than two fingers touch, the first frame the pedal is held calls SetHeldOff once. A
 * second touch clears hasSet so it can fire again.
 */
using UnityEngine;

public class PedalHopFix : MonoBehaviour {
	TouchButtonLogic pedalButton;
	bool hasSet;

	// Use this for initialization
	void Start () 
	{
		pedalButton = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.touchCount < 2) 
		{
				if(!hasSet) 
				{
					if(pedalButton.IsHeld())
					{
						MobileJoyStick.Instance.SetHeldOff();
						hasSet = true;
						print("SET FIX HOP");
					}
				}

		}
		else hasSet = false;
	}
}
