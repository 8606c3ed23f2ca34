/*
 * Keeps a static instance and the TouchButtonLogic children found at Start; RemoveAnId calls
 * ShiftDown on every button after the given index whose touch ID is zero or more.
 */
using UnityEngine;

public class MultiTouchLogicManager : MonoBehaviour 
{
public static MultiTouchLogicManager Instance = null;

TouchButtonLogic[] buttons;
private int size;
	// Use this for initialization
	void Start() 
	{
	Instance = this;
	buttons = GetComponentsInChildren<TouchButtonLogic>();
	size = buttons.Length;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
		public void RemoveAnId(int buttonHitID)
		{
			for(int i = buttonHitID + 1; i < size; ++i)
			{
				
				if(buttons[i].GetTouchID() >= 0)
				buttons[i].ShiftDown();
			}
		}
}
