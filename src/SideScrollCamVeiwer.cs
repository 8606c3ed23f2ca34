/*
 * Pans the object with the arrow keys: up and down move it along its up axis, left and right along
 * its forward axis. The step is a fixed amount per frame, not per second.
 */
using UnityEngine;

public class SideScrollCamVeiwer : MonoBehaviour {
	public float panSideSpeed=10.0f;
	public float panUpSpeed=10.0f;

	void Start () {
	
	}
	
	void Update () {

		float sideMove=0.0f;

		if(Input.GetKey(KeyCode.LeftArrow)){sideMove =panSideSpeed; }else if(Input.GetKey(KeyCode.RightArrow)){sideMove=-panSideSpeed;}

			float upMove=0.0f;

			if(Input.GetKey(KeyCode.UpArrow)){upMove =panUpSpeed; }else if(Input.GetKey(KeyCode.DownArrow)){upMove=-panUpSpeed;}

		this.transform.position += this.transform.up*upMove;
		this.transform.position += this.transform.forward*sideMove;

	}
}
