/*
 * Moves the menu camera toward one of several preset transforms, easing position and rotation each
 * frame inside a coroutine. Start publishes the static Instance, so other scripts can call
 * FlyToLocation only after it has run. The A and S keys fly to the first two targets. While a
 * flight is running, isFlying makes new requests get ignored rather than queued.
 */
using UnityEngine;
using System.Collections;

public class MenuPosManager : MonoBehaviour {
public static MenuPosManager Instance;
	public Transform[] menuTranforms;
	bool isFlying = false;
	public Transform cameraTrans;
	 public float flySpeed = 4f;
	// Use this for initialization
	void Start () {
	Instance = this;
	}
	
	// Update is called once per frame
	void Update (){
	 if(Input.GetKeyDown(KeyCode.A))
	 {
	    FlyToLocation(0);
	 }
	  if(Input.GetKeyDown(KeyCode.S))
	 {
	    FlyToLocation(1);
	 }
	}
	
	public void FlyToLocation(int index){
	 if(index<0)
	 {
	  Debug.LogError("double FUCK");
	  return;
	 }
	if(index >= menuTranforms.Length)
	 {
	  Debug.LogError("FUCK");
	  return;
	 }
		if(!isFlying)
		{
		 StartCoroutine(enumFlyToLocation(cameraTrans, menuTranforms[index]));
		}
	
	}
	

	
	IEnumerator enumFlyToLocation(Transform from, Transform to)
	{
	   isFlying = true;
	
	// Each pass closes a fraction flySpeed*deltaTime of the remaining gap, so movement slows near
	// the target. The loop stops once both the distance and the summed angle difference have
	// fallen to 0.5 or below.
	while((to.position - from.position).magnitude > 0.5f || (to.eulerAngles - from.eulerAngles).magnitude > 0.5f)
	{
	
	 from.eulerAngles = lerpAngles(from.eulerAngles, to.eulerAngles, flySpeed);
	
	 from.position = Vector3.Lerp(from.position, to.position, flySpeed * Time.deltaTime);
		 yield return new WaitForEndOfFrame();
	}
		isFlying = false;
	}
	
		
	 Vector3 lerpAngles(Vector3 from, Vector3 to, float Speed)
	 	{
		 return new Vector3(Mathf.LerpAngle(from.x, to.x, Speed * Time.deltaTime), 
				    Mathf.LerpAngle(from.y, to.y, Speed * Time.deltaTime), 
				    Mathf.LerpAngle(from.z, to.z, Speed * Time.deltaTime));
		
		
	 	}
	
}
