/*
 * When the button is released, plays menu sound 3 and asks PauseControl to restart; PauseControl
 * decides whether the restart happens.
 */
using UnityEngine;
[RequireComponent(typeof(TouchButtonLogic))]
public class OnTouchReLoadLevel : MonoBehaviour {
TouchButtonLogic button;
	// Use this for initialization
	void Start () {
	button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () {
		if(button.IsReleased())
		{
			MenuFX.Instance.PlaySound(3);
                        PauseControl.Instance.Restart();
		}
	}
}
