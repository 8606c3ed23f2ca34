/*
 * Every frame, copies the text and font size of the Parent UI Text onto this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowText : MonoBehaviour {
public Text Parent;
Text This;
	// Use this for initialization
	void Start () {
	This = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
	This.text = Parent.text;
	This.fontSize = Parent.fontSize;
	}
	
}
