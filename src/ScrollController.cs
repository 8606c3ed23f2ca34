/*
 * Jumps the poster group to a fixed height: the A key sets y to 1 and the B key sets it to -0.05.
 * The x and z values come from this object's position, not the poster group's.
 */
using UnityEngine;

public class ScrollController : MonoBehaviour {
public GameObject PosterScrollGroup;
public TouchButtonLogic downButton;
public TouchButtonLogic upButton;
float upValue = 1;
float downValue = -0.05f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(Input.GetKeyDown(KeyCode.A))
	{
	  movePoster(upValue);
	}
	if(Input.GetKeyDown(KeyCode.B))
	{
	 movePoster(downValue);
	}
	}
	void movePoster(float y)
	{
	 PosterScrollGroup.transform.position = 
	 new Vector3(transform.position.x, y,
	  transform.position.z);
	
	}
}
