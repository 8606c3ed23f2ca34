/*
 * Drives a CharacterController from touch and keyboard axes added together: steering turns the car
 * only while throttle is non-zero, and throttle moves it forward at 5 units per second.
 */
using UnityEngine;

using TouchControlsKit;

public class CarMove : MonoBehaviour {

	private CharacterController controller;
	
	void Awake () {
		controller = GetComponent<CharacterController>();
	}
	
	void Update () {

		float hor = InputManager.GetAxis("steeringWheel", "Horizontal") + Input.GetAxis("Horizontal");
		float ver = InputManager.GetAxis("moveJoystick", "Vertical") + Input.GetAxis("Vertical");
		
		if (ver != 0) transform.Rotate(0, hor, 0);
		
		Vector3 carMove = transform.forward * ver * 5;
		carMove *= Time.deltaTime;
		controller.Move(carMove);

	}
}
