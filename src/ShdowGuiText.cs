/*
 * Every frame, copies the text and font size of the Parent GUIText onto this object's GUIText.
 */
using UnityEngine;

public class ShdowGuiText : MonoBehaviour {
public GUIText Parent;
GUIText This;
	// Use this for initialization
	void Start () {
	This = GetComponent<GUIText>();
	}
	
	// Update is called once per frame
	void Update () {
	This.text = Parent.text;
	This.fontSize = Parent.fontSize;
	}
	
}
