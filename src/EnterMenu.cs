using UnityEngine;

public class EnterMenu : MonoBehaviour 
{
	TouchButtonLogic button;
	
	// Use this for initialization
	void Start () 
	{
		button = GetComponent<TouchButtonLogic> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (button.IsReleased ())
		{
			MenuFX.Instance.PlaySound (0);
			MainMenuManager.Instance.ShowLevelsSelect ();
		}
	}
}
