/*
 * Every Update, tints the assigned GUIText to touchedColor while the sibling TouchButtonLogic is
 * held and to unTouchedColor otherwise.
 */
using UnityEngine;

[RequireComponent (typeof (TouchButtonLogic))]
[RequireComponent (typeof (GUITexture))]
public class ButtonFlipperText : MonoBehaviour 
{
	public Color unTouchedColor;
	public Color touchedColor;
	public GUIText thisGUI;
	
	private TouchButtonLogic touchLog;
	
	// Use this for initialization
	void Start()
	{
		touchLog = GetComponent<TouchButtonLogic>();
		// Starting untouched means the idle colour shows before the first Update runs.
		thisGUI.color = unTouchedColor;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		if(touchLog.IsHeld() == true)
		{
			thisGUI.color = touchedColor;
			
		}
		else
		{
			thisGUI.color = unTouchedColor;
		}
	}
}
