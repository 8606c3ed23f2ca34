/*
 * Orbit camera that eases toward a target's position and rotation, adds yaw and pitch offsets,
 * backs off by the zoom distance and looks at a smoothed point. Other code changes the offsets
 * through AddRotationX, AddRotationY and AddDistance. SetShowCase switches to the showcase target,
 * which spins the yaw on its own, and starts a coroutine that eases both offsets back toward zero.
 * LateUpdate then keeps the camera above a minimum height.
 */
using UnityEngine;
using System.Collections;

public class CameraMover : MonoBehaviour {

	public static CameraMover Instance;

	public Transform target;
	public Transform showCaseTarget;
	public float showCaseXRot;
	public float showCaseRotSpeed;

	public float changeXRotSpeed;

	public float minXRot = -20;
	public float maxXRot = 80;

	public Transform distanceAnchor;

	public float rotLerpSpeed;
	public float posLerpSpeed;

	public float maxDist;
	public float minDist;
	public float currentDistance;

	public float minYPos;

	Transform myTransform;
	Quaternion currentRot;
	Vector3 wantedPos;
	float offsetRotY;
	float offsetRotX;
	Quaternion wantedRot;
	float dot;

	public bool isShowCasing;

	float currentXRot;
	Vector3 currentLookTarget;
	public float lookLerpSpeed;

	public float returnOffsetLerpSpeed;
	public float returnOffsetTime;
	bool isReturningOfset;

	public Transform lastTarget;

	void Awake()
	{
		Instance = this;
		myTransform = transform;
		target = myTransform;
		wantedPos = target.position;
		currentLookTarget = wantedPos;

		// Zoom starts halfway between the limits, for example 6 when minDist is 2 and maxDist is
		// 10.
		currentDistance = minDist + (maxDist - minDist)/2;

		SetTarget(showCaseTarget);
	}

	public void SetLastTarget(Transform targ)
	{
		lastTarget = targ;
	}

	void Update()
	{
		if(!isShowCasing)
		{
			wantedPos = Vector3.Lerp(wantedPos, target.position, posLerpSpeed * Time.deltaTime);
			wantedRot = Quaternion.Lerp(wantedRot, target.rotation, rotLerpSpeed * Time.deltaTime);
			
			myTransform.position	 	= wantedPos;
			myTransform.rotation 		= wantedRot;
			// The yaw offset is applied after the target's rotation, so it turns about the
			// target's own up axis.
			myTransform.rotation 	   *= Quaternion.AngleAxis(offsetRotY, Vector3.up);
			
			// Pitch follows offsetRotX gradually instead of jumping, and AddRotationX keeps it
			// within minXRot to maxXRot.
			currentXRot = Mathf.Lerp(currentXRot, offsetRotX, changeXRotSpeed * Time.deltaTime);
			
			myTransform.localRotation  *= Quaternion.AngleAxis(currentXRot, Vector3.right);
			
			
			// The back-off uses distanceAnchor's forward axis, not the camera's.
			myTransform.position -= distanceAnchor.forward * currentDistance;	
			
			currentLookTarget = Vector3.Lerp(currentLookTarget, target.position, lookLerpSpeed * Time.deltaTime);
			
			myTransform.LookAt(currentLookTarget);
		}
		else
		{
			// Spinning reuses the yaw offset at showCaseRotSpeed degrees per second.
			AddRotationY(showCaseRotSpeed * Time.deltaTime);

			wantedPos = Vector3.Lerp(wantedPos, showCaseTarget.position, posLerpSpeed * Time.deltaTime);
			wantedRot = Quaternion.Lerp(wantedRot, showCaseTarget.rotation, rotLerpSpeed * Time.deltaTime);
			
			myTransform.position	 	= wantedPos;
			myTransform.rotation 		= wantedRot;
			myTransform.rotation 	   *= Quaternion.AngleAxis(offsetRotY, Vector3.up);
			
			// Pitch eases to showCaseXRot here, while the user's offsetRotX is kept for later.
			currentXRot = Mathf.Lerp(currentXRot, showCaseXRot, changeXRotSpeed * Time.deltaTime);
			
			myTransform.localRotation  *= Quaternion.AngleAxis(currentXRot, Vector3.right);
			
			
			myTransform.position -= distanceAnchor.forward * currentDistance;	
			
			myTransform.LookAt(target);
		}


	}

	void LateUpdate()
	{
		// This runs after Update has placed the camera, so the height floor wins for that frame.
		if(myTransform.position.y < minYPos)
		{
			myTransform.position = new Vector3(myTransform.position.x, minYPos, myTransform.position.z);
		}
	}

	public void SetTarget(Transform newTarg)
	{
		target	= newTarg;
	}
	
	public void AddDistance(float increment)
	{
		currentDistance += increment;
		
		currentDistance = Mathf.Clamp(currentDistance, minDist, maxDist);
	}
	
	public void AddRotationY(float deg)
	{
		offsetRotY 		+= deg;
	}
	
	public void AddRotationX(float deg)
	{
		offsetRotX 		+= deg;

		offsetRotX = Mathf.Clamp(offsetRotX, minXRot, maxXRot);
	}

	public void SetShowCase(bool on)
	{
		isShowCasing = on;
		if(on)
		{
			// The current target is remembered so that turning showcase off goes back to it.
			lastTarget = target;

			target = showCaseTarget;

			ReturnOffset();
		}
		else
		{
			target = lastTarget;
		}
	}

	public void ReturnOffset()
	{
		// A call while the coroutine is running is ignored, so the eases never stack.
		if(!isReturningOfset)
		{
			StartCoroutine(enumReturnOffset());
		}
	}

	public IEnumerator enumReturnOffset()
	{
		isReturningOfset = true;

		float startTime = Time.time;

		// Each frame moves the offsets a fraction of the way for returnOffsetTime seconds, so they
		// near zero without always reaching it; LerpAngle goes the short way, so a yaw of 350
		// heads toward 360.
		while(Time.time - startTime < returnOffsetTime)
		{
			offsetRotX = Mathf.LerpAngle(offsetRotX, 0, returnOffsetLerpSpeed * Time.deltaTime);
			offsetRotY = Mathf.LerpAngle(offsetRotY, 0, returnOffsetLerpSpeed * Time.deltaTime);

			yield return new WaitForEndOfFrame();
		}

		isReturningOfset = false;

		yield return null;
	}


}
