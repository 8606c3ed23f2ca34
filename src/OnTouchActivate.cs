/*
 * On touch release, plays the chosen menu sound, shows ToActivate and hides ToDeActivate; if both
 * are one object, it ends up hidden.
 */
using UnityEngine;

public class OnTouchActivate : MonoBehaviour {
	TouchButtonLogic button;
	public GameObject ToActivate;
	public GameObject ToDeActivate;

	public int soundPlayID;


	// Use this for initialization
	void Start () 
	{
		button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(button.IsReleased())
		{
			MenuFX.Instance.PlaySound(soundPlayID);
			ToActivate.SetActive(true);
			ToDeActivate.SetActive(false);
		}
	}
}
