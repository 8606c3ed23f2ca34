/*
 * Opens URL through Application.OpenURL on every frame the required TouchButtonLogic reports a
 * hit.
 */
using UnityEngine;

[RequireComponent(typeof(TouchButtonLogic))]
public class URLOpener : MonoBehaviour
{
	public string URL;
	TouchButtonLogic button;
	// Use this for initialization
	void Start ()
	{
		button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(button.IsHit() == true)
		{
			Application.OpenURL(URL);
		}
	}
}
