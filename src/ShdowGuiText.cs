/*
 * Does the same mirroring between legacy GUIText components, copying text and font size every
 * frame.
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
