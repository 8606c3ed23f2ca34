/*
 * When the required TouchButtonLogic reports a hit, hides the current panel and shows the
 * destination panel. The F key only prints the destination's name.
 */
using UnityEngine;
[RequireComponent(typeof(TouchButtonLogic))]
public class OnTouchGoBack : MonoBehaviour {
public GameObject destination;
public GameObject currentTexture;
TouchButtonLogic backButton;
	// Use this for initialization
	void Start () {
	backButton = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.F))
		{
		 print(destination.name);
		}
			if(backButton.IsHit())
			{
			 print("You did it boi!");
			
			 currentTexture.SetActive(false);
			 destination.SetActive(true);
			}
	}
}
