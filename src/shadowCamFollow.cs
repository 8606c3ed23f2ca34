/*
 * Follows target in FixedUpdate, picking an offset preset and easing speed from the Motion state
 * (air, grinding, manny, nosey or grounded). It eases toward target plus offset and faces world
 * +x. While airborne with GetImpactTime under MaxNofollowHeightTime it holds its height. RunImpact
 * plays impactCurve on gyro's local y.
 */
using UnityEngine;
using System.Collections;
public class shadowCamFollow : MonoBehaviour {
	public static shadowCamFollow Instance;

	public enum eEvent{
		eEnter,
		eIdle,
		eExit
	};
	public enum eState{
		eGrounded,
		eAir,
		eManny,
		eNosey,
		eGrinding,
		eIce,
		eTooth
	};

	public AnimationCurve impactCurve;


	public flightPath_New flight;
	public bool blockBackwards=false;
	public Motion motion;
	public float changeOffsetTimer=0.2f, CamClippingPos;
	public float followSpeed;
	public Transform target, gyro;

	public float MaxNofollowHeightTime= 0.87f;

	public Vector3 idleOffset;
	public float idleFollowSpeed;
	
	public Vector3 grindOffset;
	public float grindFollowSpeed;

	public Vector3 mannyOffset;
	public float mannyFollowSpeed;

	public Vector3 noseyOffset;
	public float noseyFollowSpeed;
	
	public float distance;
	public AnimationCurve distanceCurve;

	Vector3 lookTarget;
	
	bool followBack=false;
	float followBackZPos;
	
	Transform myTransform;
	
	Vector3 wantedPos;
	
	Vector3 currentOffset;

	Camera mainCam;

	float lastYFollowPos;
	
	bool isImpacting=false;
	
	private eState currentState, lastState;
	
	private eEvent currentEvent, lastEvent;
	void Start () {

		Instance = this;
		mainCam = Camera.main;
		myTransform = transform;
		
		lookTarget = myTransform.position;
		followBackZPos = target.position.z;
		currentOffset = idleOffset;
		myTransform.position = target.position;
	}	
	void FixedUpdate () {
		
		wantedPos = target.position+currentOffset;
		
		// Runs before this step sets currentState, so eEnter shows up the step after a state
		// change. It lasts one step, because the end of FixedUpdate resets it to eIdle.
		UpdateState();
			
			// Added before easing every step, so the x offset settles above the preset by
			// distance·(1−f)/f, where f is the easing fraction. For example, f = 0.1 and distance
			// 1 give 9.
			currentOffset += new Vector3(distance,0,0);
			
			if(motion.IsAir ()){
				currentState=eState.eAir;
					if(flight.GetImpactTime() <MaxNofollowHeightTime)
					{
					if(currentEvent == eEvent.eEnter){
						
						lastYFollowPos = this.transform.position.y;
					}
					
					wantedPos = new Vector3(wantedPos.x
							,lastYFollowPos ,wantedPos.z);
					currentOffset = LerpOffset(currentOffset,idleOffset,idleFollowSpeed);
					
					}else{
						
						
						currentOffset = LerpOffset(currentOffset,idleOffset,idleFollowSpeed);
						
					}
					
				}else if(motion.IsGrinding()){
				
				currentState=eState.eGrinding;
				if(currentEvent == eEvent.eEnter){
					
					
				}
				
					// The non-air states keep refreshing lastYFollowPos, so the held height is the
					// camera's height just before leaving the ground.
					lastYFollowPos = this.transform.position.y;
					
				
				currentOffset = LerpOffset(currentOffset,grindOffset,grindFollowSpeed);
					
					
				
			}
			else if(motion.GetTimeManny() >changeOffsetTimer){
				currentState=eState.eManny;
				if(currentEvent == eEvent.eEnter){
				}
				currentOffset = LerpOffset(currentOffset,mannyOffset,mannyFollowSpeed);

				
			}else if(motion.GetTimeNosey() >changeOffsetTimer){
				
				
				currentState=eState.eNosey;
				
					if(currentEvent == eEvent.eEnter){

						
					}
					
					lastYFollowPos = this.transform.position.y;
				
				currentOffset = LerpOffset(currentOffset,noseyOffset,noseyFollowSpeed);
				

			}else{
				
				
				currentState=eState.eGrounded;
				
				if(currentEvent == eEvent.eEnter){
					
					
				}
				
				lastYFollowPos = this.transform.position.y;
				
				currentOffset = LerpOffset(currentOffset,idleOffset,idleFollowSpeed);
				
			}
						


		SetPosAndRot (wantedPos , followSpeed);
		
		currentEvent = eEvent.eIdle;
	}
	void LateUpdate(){
		// Sets distance for the next FixedUpdate from the absolute forward speed, so reversing
		// gives the same value as moving forward.
		distance = distanceCurve.Evaluate (Mathf.Abs (motion.GetForwardVel ()));
	}
	void UpdateState(){
		
		if(currentState != lastState){
			lastState= currentState;
			currentEvent = eEvent.eEnter;
			
		}
		
	}
	
	Vector3 LerpOffset(Vector3 from, Vector3 to, float speed){
		
		// Moves a fixed fraction of the gap each physics step: speed 5 with a 0.02 s step covers
		// 10%.
		return Vector3.Lerp (from,to,speed *Time.fixedDeltaTime);
	}
	void SetPosAndRot(Vector3 pos, float lerpPosSpeed){
		myTransform.position = Vector3.Lerp (myTransform.position, pos ,lerpPosSpeed * Time.fixedDeltaTime);
		lookTarget = new Vector3 (pos.x+100, pos.y, pos.z);
		myTransform.LookAt (lookTarget);
		
	}
	public void RunImpact(){
		if (isImpacting == false) {
			StartCoroutine (enumRunImpact());
		} else {
			
			
		}
		
	}
	/// <summary>
	/// Stops at the first curve value above zero, so impactCurve must rise above zero for
	/// isImpacting to clear and allow another impact.
	/// </summary>
	IEnumerator enumRunImpact(){
		isImpacting = true;
		
		
		float time = 00f;
		float position = impactCurve.Evaluate (time);
		while (position <=0) {
			gyro.localPosition = new Vector3 (gyro.localPosition.x, position, gyro.localPosition.z);
			position = impactCurve.Evaluate (time);
			time += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
		isImpacting = false;
	}

}
