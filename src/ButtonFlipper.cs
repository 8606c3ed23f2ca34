/*
 * Each frame, switches this object's GUITexture between touched and untouched texture and colour,
 * following the held state of the sibling TouchButtonLogic.
 */
using UnityEngine;

[RequireComponent (typeof(GUITexture))]
[RequireComponent (typeof (TouchButtonLogic))]
public class ButtonFlipper : MonoBehaviour 
{
	public Texture unTouched;
	public Color unTouchedColor;
	public Texture touched;
	public Color touchedColor;
	
	private GUITexture thisGUI;
	private TouchButtonLogic touchLog;
	
	// Use this for initialization
	void Start()
	{
		touchLog = GetComponent<TouchButtonLogic>();
		thisGUI = GetComponent<GUITexture>();
		// Only the texture is set here; the colour stays as authored until the first LateUpdate.
		thisGUI.texture = unTouched;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
	
		if(touchLog.IsHeld() == true)
		{
			thisGUI.texture = touched;
			thisGUI.color = touchedColor;
		}
		else
		{
			thisGUI.texture = unTouched;
			thisGUI.color = unTouchedColor;
		}
	}
}
