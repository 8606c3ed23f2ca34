using UnityEngine;
using System;

public class Motion : MonoBehaviour {

	public enum eState
	{
		eGrounded,
		eAir,
		eManny,
		eNosey,
		eDoublePegs,
		eIce,
		eTooth,
		eSmith,
		eFeeble
	}

	public enum eEvent
	{
		eEnter,
		eIdle,
		eExit
	}

	public Wheel			backWheel;
	public Wheel			frontWheel;
	public Wheel			backPeg;
	public Wheel			frontPeg;
	public float			stopMag;

	//Tire !!! Peg or other emount of touching determines which state is the current state
	private bool			frontGrounded;
	private bool			backGrounded;
	private bool			frontPegGrounded;
	private bool			backPegGrounded;

	//Tires up !! Manny or Nosey bools
	private bool			backTireRide;
	private bool			frontTireRide;

	//used to set state trick false at the very begining
	private bool			addedStateTrick = false;

	private Rigidbody 		myBody;

	//relative vector3 vel
	private Vector3			relativeVel;
	private Vector3			groundNormal;

	//Calculated in the Rotation Script to see how much the transform has rotated.
	//And at what speed is it rotating at 
	private float			currentSpinValue;
	private float			currentSpinValueForTextHold;
	private int             lastTextableSpinValue;

	private float 			timeSinceStopped;

	private bool			isGrinding = false;
	public float stoppedTimeError = 0.2f;

	//A very personal version of isGrounded
	private bool isNotStopped = true;

	private bool isDead = false;

	private bool addedQuickTrick;

	//Numerous timers to keep track of timed tricks when a certain state happens
	private float timeInAir 		= 0.0f;
	private float timeNosey 		= 0.0f;
	private float timeManny 		= 0.0f;
	private float timeSmith 		= 0.0f;
	private float timeFeeble 		= 0.0f;
	private float timeIce 			= 0.0f;
	private float timeTooth 		= 0.0f;
	private float timeDoublePegs 	= 0.0f;
	private float timeGrounded 		= 0.0f;
	private float timeFakie 		= 0.0f;
	private float timeNotInAir		= 0.0f;

	//A similar timer but resets everytime the state switches, used in motionplayer for timed quicktricks
	private float                       lastStateTime = 0.0f;

	//used to hold timer... doesnt make much sense, but it does the trick
	private float                       timeSinceAddStateTrick = 0.0f;
	public float stateTrickTimeTillAdd = 0.3f;        //crosscheck Trickmachine.cs

	//Keep track of the current joystick object
	private JoyStick 					joystick;

	//All the state machines
	private eState 						currentState;
	private eState 						lastState;
	private eState 						nextState;
	private eState 						lastNextState;

	private eEvent 						currentEvent;
	private eEvent 						nextEvent;

	//A bool determining if the player has ended up in the "Wrong" state
	private bool hoppedFakie = false;

	//what the previous two bools are determined by.. wheter or not tire is hit ground, used for quicktrick only
	private bool  backWheelHit;
	private bool  frontWheelHit;
	private bool  backPegHit;
	private bool  frontPegHit;


	private bool holdStart = true;

    public BikeSoundFX bikesoundFX;
    public float tiltZeroStateTrickValue = 0.1f;
    public float grindSoundMinSpeed = 2f;

    private string quickTrickFix;

	void Start () {
		groundNormal = Vector3.zero;

		currentState = eState.eGrounded;

		myBody = GetComponent<Rigidbody>();
		myBody.constraints = RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezeRotationZ;

		joystick = 	GetComponent<JoyStick>();

	}

	void FixedUpdate () {

		nextEvent = eEvent.eEnter;

		relativeVel = transform.InverseTransformVector(myBody.velocity);

		//Get the grounded status of each wheel from its own script
		frontGrounded 		= frontWheel.grounded();
		backGrounded 		= backWheel.grounded();
		frontPegGrounded 	= frontPeg.grounded();
		backPegGrounded 	= backPeg.grounded();


		//Grabs the information about whether or not each tire hit the ground, for quicktrick.
		backWheelHit 		= backWheel.gethit();
		frontWheelHit 		= frontWheel.gethit();
		backPegHit 			= backPeg.gethit();
		frontPegHit 		= frontPeg.gethit();

	}

    public bool HoldStart()
    {
        return holdStart;
    }

	void Update () {
		//Set the spine if the game is still preturning
		if(holdStart && IsGrounded())
		{
			if(!myBody.isKinematic)
				myBody.velocity = Vector3.zero;

			//move straight just then
			if(HudInputManager.Instance.PedalButtonHold())
				holdStart = false;
		}

		lastTextableSpinValue = (int) (currentSpinValueForTextHold / 150) * 180;
		UpdateState();

		bikesoundFX.SetVelocity (myBody.velocity.magnitude);


		//if wheels are ride, changed motion state... think of it like States and Substate
		frontTireRide = frontWheel.IsTireRide();
		backTireRide = backWheel.IsTireRide();


		//If you try to add states when the game is still initializing, Error comes ups... so just add a 0.1 seconds before it starts.

		if(!isDead && Time.timeSinceLevelLoad > 0.1f)
		{
			if(!IsMovingForwards())
				timeFakie += Time.deltaTime;
				
			
			//Check to see what state the wheels is in... remember, which state has been put first has a higher priority! Very important
			if (frontPegGrounded && backGrounded)
			{
				nextState = eState.eFeeble;
			}
			else if (frontGrounded && backPegGrounded)
			{
				nextState = eState.eSmith;
			}
			else if ( frontPegGrounded && backPegGrounded )
			{
				nextState = eState.eDoublePegs;
			}
			else if(!frontPegGrounded && backPegGrounded)
			{
				nextState = eState.eIce;
			}
			else if (frontPegGrounded && !backPegGrounded)
			{
				nextState = eState.eTooth;
			}
			else if ( frontGrounded && backGrounded )
			{
				nextState = eState.eGrounded;
			}
			else if ( !frontGrounded && backGrounded )
			{
				nextState = eState.eManny;
			}
			else if ( frontGrounded && !backGrounded )
			{
				nextState = eState.eNosey;
			}
			else if ( !frontGrounded && !backGrounded )
			{
				nextState = eState.eAir;
			}

			//Keep track of the time
			lastStateTime += Time.deltaTime;

			//if this is the first loop
			nextEvent = eEvent.eIdle;

			//If you have pressed to change the state....
			if(lastNextState != nextState)
			{
				//Set the local Next State
				lastNextState = nextState;

				// enter the new state
				nextEvent = eEvent.eEnter;
				currentState = nextState;

				//Zero out the last state timer to reset it.
				lastStateTime = 0.0f;
			}


            if (currentState == eState.eSmith) //BACK PEG
			{
                if(relativeVel.sqrMagnitude > grindSoundMinSpeed * grindSoundMinSpeed)
                {
                    bikesoundFX.PlayBPeg();
                    bikesoundFX.StopFPeg();
                }else
                {
                    bikesoundFX.StopBPeg();
                    bikesoundFX.StopFPeg();
                }

                //On the firstFrame
                if(currentEvent == eEvent.eEnter)
				{
					isGrinding = true;
					currentSpinValue = 0;
                    bikesoundFX.PlayrollingSurface();
                	timeSinceAddStateTrick = 0;
				}

				//If the state trick hasnt been added yet, do it.
				if(!addedStateTrick)
				{
					SetStateTrick("Smith", "Fakie Smith",  timeSmith * 2);
				}

				//IF your forwardVelocity is less than 0, that means you have hopped fakie
				if(GetForwardVel() < 0)
					hoppedFakie = true;
				else hoppedFakie = false;

				//Changes the ground normal to a given specific wheel or peg. Used for leaning the body
				groundNormal = backPeg.GetGroundNormal();

				//sum the time up
				timeSmith += Time.deltaTime;
				timeNotInAir+= Time.deltaTime ;
			}
			else if (currentState == eState.eFeeble)  //FRONT PEG
			{
                if(relativeVel.sqrMagnitude > grindSoundMinSpeed * grindSoundMinSpeed)
                {
                    bikesoundFX.StopBPeg();
                    bikesoundFX.PlayFPeg();
                }else
                {
                    bikesoundFX.StopBPeg();
                    bikesoundFX.StopFPeg();
                }

                
				if(currentEvent == eEvent.eEnter)
				{
					isGrinding = true;
					currentSpinValue = 0;
                    bikesoundFX.PlayrollingSurface();
                	timeSinceAddStateTrick = 0;
				}

				if(!addedStateTrick)
				{
					SetStateTrick("Feeble", "Fakie Feeble",  timeFeeble*2);
				}

				if(GetForwardVel() < 0)
					hoppedFakie = true;
				else hoppedFakie = false;


				groundNormal = frontPeg.GetGroundNormal();

				timeFeeble += Time.deltaTime;
				timeNotInAir += Time.deltaTime;
			}
			else if (currentState == eState.eDoublePegs) 	//Add PEGS
			{
                if(relativeVel.sqrMagnitude > grindSoundMinSpeed * grindSoundMinSpeed)
                {
                    bikesoundFX.PlayBPeg();
                    bikesoundFX.PlayFPeg();
                }else
                {
                    bikesoundFX.StopBPeg();
                    bikesoundFX.StopFPeg();
                }


				Debug.LogError("STATE PEGS");
				if(currentEvent == eEvent.eEnter)
				{
					isGrinding = true;
					currentSpinValue = 0;
                    bikesoundFX.StoprollingSurface();
                    Debug.LogError("ADDED PEGS");
				}

				if(!addedStateTrick)
				{
					SetStateTrick("Pegs", "Fakie Pegs",  timeDoublePegs*2);
				}

				if(GetForwardVel() < 0)
					hoppedFakie = true;
				else hoppedFakie = false;

				timeDoublePegs += Time.deltaTime;
				timeNotInAir += Time.deltaTime;

				groundNormal = ( backPeg.GetGroundNormal() + frontPeg.GetGroundNormal() )*0.5f;
			}
			else if (currentState == eState.eIce)
			{
                if(relativeVel.sqrMagnitude > grindSoundMinSpeed * grindSoundMinSpeed)
                {
                    bikesoundFX.PlayBPeg();
                    bikesoundFX.StopFPeg();
                }else
                {
                    bikesoundFX.StopBPeg();
                    bikesoundFX.StopFPeg();
                }

                if(currentEvent == eEvent.eEnter)
				{
					isGrinding = true;
					currentSpinValue = 0;
                    bikesoundFX.StoprollingSurface();
				}

				if(!addedStateTrick && Mathf.Abs(joystick.getLStickX()) > tiltZeroStateTrickValue)
				{
					SetStateTrick("Ice", "Fakie Ice", timeIce);
				}

				if(GetForwardVel() < 0)
					hoppedFakie = true;
				else hoppedFakie = false;

				groundNormal = backPeg.GetGroundNormal();

				timeIce += Time.deltaTime;
				timeNotInAir += Time.deltaTime;
			}
			else if (currentState == eState.eTooth)
			{
                if(relativeVel.sqrMagnitude > grindSoundMinSpeed * grindSoundMinSpeed)
                {
                    bikesoundFX.StopBPeg();
                    bikesoundFX.PlayFPeg();
                }else
                {
                    bikesoundFX.StopBPeg();
                    bikesoundFX.StopFPeg();
                }

                if(currentEvent == eEvent.eEnter)
				{
					isGrinding = true;
					currentSpinValue = 0;
                    bikesoundFX.StoprollingSurface();
				}

				if(!addedStateTrick && Mathf.Abs(joystick.getLStickX()) > tiltZeroStateTrickValue)
				{
					SetStateTrick("Tooth", "Fakie Tooth", timeTooth);
				}

				if(GetForwardVel() < 0)
					hoppedFakie = true;
				else hoppedFakie = false;

				timeTooth += Time.deltaTime;
				timeNotInAir += Time.deltaTime;

				groundNormal = frontPeg.GetGroundNormal();

			}
			else if(currentState == eState.eGrounded)
			{
                bikesoundFX.StopBPeg();
                bikesoundFX.StopFPeg();

                if(currentEvent == eEvent.eEnter)
				{
					MyIK.Instance.Impact(myBody.velocity.y);
					ZeroOutSpin();
					currentSpinValue = 0;
				}

				if(!addedStateTrick && backTireRide && frontTireRide)
				{
					SetStateTrick("Double Tire Ride", "Fakie Double Tire Ride", timeGrounded);
				}

                bikesoundFX.PlayrollingSurface();

				if(GetForwardVel() < 0)
					hoppedFakie = true;
				else hoppedFakie = false;

				timeGrounded += Time.deltaTime;
				timeNotInAir+= Time.deltaTime ;
				groundNormal = ( frontWheel.GetGroundNormal() + backWheel.GetGroundNormal() )*0.5f;
			}
			else if (currentState == eState.eManny)
			{
                bikesoundFX.StopBPeg();
                bikesoundFX.StopFPeg();
                if(currentEvent == eEvent.eEnter)
				{
					MyIK.Instance.Impact(myBody.velocity.y);
					ZeroOutSpin();
					currentSpinValue = 0;
				}
                    
				if(!addedStateTrick && Mathf.Abs(joystick.getLStickX()) > tiltZeroStateTrickValue)
				{
					if(backTireRide)
					{
						SetStateTrick("Manny Tire Ride", "Fakie Manny Tire Ride", timeManny);
					}
					else
					{
						SetStateTrick("Manny", "Fakie Manny", timeManny);
					}
				}

                bikesoundFX.PlayrollingSurface();

				if(GetForwardVel() < 0)
					hoppedFakie = true;
				else hoppedFakie = false;

				timeManny += Time.deltaTime;
				timeNotInAir += Time.deltaTime;
				groundNormal = backWheel.GetGroundNormal();
			}
			else if (currentState == eState.eNosey)
			{
                bikesoundFX.StopBPeg();
                bikesoundFX.StopFPeg();
				if(currentEvent == eEvent.eEnter)
				{
					MyIK.Instance.Impact(myBody.velocity.y);
					ZeroOutSpin();
					currentSpinValue = 0;
				}

                bikesoundFX.PlayrollingSurface();

				if(GetForwardVel() < 0)
					hoppedFakie = true;
				else hoppedFakie = false;
				
				if(!addedStateTrick && Mathf.Abs(joystick.getLStickX()) > tiltZeroStateTrickValue)
				{
					if(frontTireRide)
					{
						SetStateTrick("Nosey Tire Ride", "Fakie Nosey Tire Ride", timeNosey);
					}
					else
					{
						SetStateTrick("Nosey", "Fakie Nosey", timeNosey);
					}
				}

				timeNosey += Time.deltaTime;
				timeNotInAir += Time.deltaTime;
				groundNormal = frontWheel.GetGroundNormal();
			}
			else if (currentState == eState.eAir)
			{
                bikesoundFX.StopBPeg();
                bikesoundFX.StopFPeg();
				if(currentEvent == eEvent.eEnter)
				{
					timeNotInAir = 0;
                    bikesoundFX.StoprollingSurface();
				}
				timeInAir +=Time.deltaTime ;

				groundNormal = Vector3.up;
			}

		}
		else
		{
			bikesoundFX.StopBPeg();
            bikesoundFX.StopFPeg();
            bikesoundFX.StoprollingSurface();
		}
									currentEvent = eEvent.eIdle;
	}

	void LateUpdate (){
	}

	//Updates the States themselves , used for adding state tricks
	private void UpdateState(){
		if(lastState != currentState)
		{
			lastState = currentState;
			addedStateTrick = false;
			currentEvent = eEvent.eEnter;
			isGrinding = false;
			trickSting.Instance.AddSpin(lastTextableSpinValue);
			lastTextableSpinValue = 0;
			currentSpinValueForTextHold = 0;
			ResetTimers();
		}
	}

	//A bool that eveluvates whether or not a state has changed, used quicktrick.
	public bool IsStateChange(){
		return lastState == currentState ? false : true;
	}

	//Resets the timer every state change, used for quickTrick mainly
	private void ResetTimers(){

		timeInAir 		= 0.0f;
		timeNosey 		= 0.0f;
		timeManny 		= 0.0f;
		timeSmith 		= 0.0f;
		timeFeeble 		= 0.0f;
		timeIce 		= 0.0f;
		timeTooth 		= 0.0f;
		timeDoublePegs  = 0.0f;
		timeFakie 		= 0.0f;
		timeGrounded 	= 0.0f;
	}

	//Adds a state trick if certain conditions to a trick button are met.
	private void SetStateTrick(string regular, string fakie, float checkTime){
		if(checkTime > stateTrickTimeTillAdd)
		{
			addedStateTrick = true;
			timeSinceAddStateTrick = 0;
			if(!IsMovingForwards())
			{
				trickSting.Instance.AddStateTrick(fakie);
			}
			else
			{
				trickSting.Instance.AddStateTrick(regular);
			}
		}
	}

	//Checks if your moving positiverwise or negativelywise
	public bool IsMovingForwards(){
		return relativeVel.z >= -0.01f;
	}

	//Getter and Setter for a bool that describes STRICTLY whether or not your in a fakie state.
	public bool HoppedFromFakie(){
		return hoppedFakie;
	}

	//Getters and Setters for spinning numbers
	public void AddSpin(float spin){
		currentSpinValue += spin;
		currentSpinValueForTextHold += spin;
		if(currentSpinValue > 360)
		{
			currentSpinValue -= 360;
		}
	}

	public float GetSpin(){
		return currentSpinValue;
	}

	public int GetOptimizedSpinForText(){
		return lastTextableSpinValue;
	}

	public void ZeroOutSpin(){
		currentSpinValue = 0;
	}

	public void SetFakieHopped(bool a){
		hoppedFakie = a;
	}

	//Getters and Setters for States
	public bool IsAir(){
		return currentState == eState.eAir;
	}
	public bool IsGrounded(){
		return currentState == eState.eGrounded;
	}
	public bool IsManny(){
		return currentState == eState.eManny;
	}
	public bool IsNosey(){
		return currentState == eState.eNosey;
	}
	public bool IsGrinding(){
		return isGrinding;
	}
	public bool IsIce(){
		return currentState == eState.eIce;
	}
	public bool IsTooth(){
		return currentState == eState.eTooth;
	}

	public bool IsDoublePegs(){
		return currentState == eState.eDoublePegs;
	}

	public bool IsSmith(){
		return currentState == eState.eSmith;
	}
	public bool IsFeeble(){
		return currentState == eState.eFeeble;
	}
	public bool IsDoubleTires(){
		return backTireRide && frontTireRide;
	}

	//Gives information on the character physics
	public float GetForwardVel(){
		return relativeVel.z;
	}

	//Checks the movement speed
	public float GetSpeed(){
		return myBody.velocity.magnitude;
	}

	//Gets the ground normal of the current Wheel type.
	public Vector3 GetGroundNormal(){
		return groundNormal;
	}

	//Checks if you are going in the right direction, if I remember correctly
	public bool IsProgressingRight(){
		return myBody.velocity.z < 0.01f;
	}

	//The 4 getters and setters for whether or not a specific wheel is hit, for the quicktrick series
	public bool IsBackWheelHit(){
		return backWheelHit;
	}

	public bool IsFrontWheelHit(){
		return frontWheelHit;
	}

	public bool IsFrontPegHit(){
		return frontPegHit;
	}

	public bool IsBackPegHit(){
		return backPegHit;
	}

	//A long set of getters and setters for all the timed tricks
	public float GetTimeInAir(){
		return timeInAir;
	}

	public float GetTimeIce(){
		return timeIce;
	}

	public float GetTimeTooth(){
		return timeTooth;
	}

	public float GetTimeDoublePegs(){
		return timeDoublePegs;
	}

	public float GetTimeFeeble(){
		return timeFeeble;
	}

	public float GetTimeSmith(){
		return timeSmith;
	}

	public float GetTimeManny(){
		return timeManny;
	}

	public float GetTimeNosey(){
		return timeNosey;
	}

	public float GetTimeGrounded(){
		return timeGrounded;
	}

	public float GetTimeFakie(){
		return timeFakie;
	}

	public float GetTimeNotInAir(){
		return timeNotInAir;
	}

	public float GetTimeStateChange()
	{
		return lastStateTime;
	}

	public void Kill(){
		isDead = true;
	}
}
