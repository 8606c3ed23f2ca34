/*
 * Plays a looping sound whose clip and pitch follow a speed value given through SetSpeed or
 * SetSpeedForWheelRpm. The speed range is split into low, medium and high bands, each with its own
 * clip, speed range and pitch range. Update walks a small enter, idle, exit cycle per band,
 * mapping speed to pitch while idle and moving to the neighbouring band once the pitch reaches a
 * band edge. The chosen state and band are staged in nextState and nextEvent and take effect only
 * at the end of each Update. Kill halts these updates after isDeadTimerMax seconds.
 */
using UnityEngine;
using System.Collections;

public class HubSound : MonoBehaviour
{
	private enum SpeedState
	{
		e1, e2, e3
	};

	private enum State
	{
		eEnter, eIdle, eExit
	};

	public AudioClip lowClip;
	public AudioClip medClip;
	public AudioClip highClip;
	public float lowMinP = 0.5f;
	public float lowMaxP = 1.0f;

	public float medMinP = 1.0f;
	public float medMaxP = 1.5f;

	public float highMinP = 1.5f;
	public float highMaxP = 2.0f;

	public float lowMinSpeed = 10.0f;
	public float lowMaxSpeed = 25.0f;

	public float medMinSpeed = 15.0f;
	public float medMaxSpeed = 25.0f;

	public float highMinSpeed = 20.0f;
	public float highMaxSpeed = 25.0f;

	AudioSource mySource;
	float currentPitch;
	float loopSpeed = 0.0f;
	bool isDead = false;
	float isDeadTimerMax = 1.0f;

	State currentState = State.eEnter;
	State nextState = State.eEnter;
	SpeedState speedEvent = SpeedState.e1;
	SpeedState lastEvent = SpeedState.e1;
	SpeedState nextEvent = SpeedState.e1;

	// Use this for initialization
	void Start () 
	{
		mySource = GetComponent<AudioSource> ();

		loopSpeed = 0.0f;
		speedEvent = SpeedState.e1;
		lastEvent = speedEvent;

		nextState = State.eEnter;
		currentState = nextState;

		currentPitch = lowMinP;
		mySource.PlayOneShot (lowClip);
		mySource.loop = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// For the first 0.2 s after a level loads, the clip and pitch set in Start are left
		// untouched.
		if (isDead == false && Time.timeSinceLevelLoad > 0.2f)
		{
			switch(speedEvent)
			{
			case SpeedState.e1:
				if (currentState == State.eEnter)
				{
					mySource.clip = lowClip;
					
					if (lastEvent == SpeedState.e2)
					{
						currentPitch = lowMaxP;
					}
					else
					{
						currentPitch = lowMinP;
					}
					SetPitch ();
					SetNextState (State.eIdle);
				}
				else if(currentState == State.eIdle)
				{
					currentPitch = GetNewPtich (lowMinSpeed, lowMaxSpeed, lowMinP, lowMaxP);
					
					if (currentPitch == lowMinP){}
					else if (currentPitch == lowMaxP)
					{
						SetNextEvent (SpeedState.e2);
						SetNextState (State.eExit);
						
					}
				}
				else if(currentState == State.eExit)
				{
					// Exit is reached one frame after speedEvent already names the new band, so
					// this branch runs on the way into the low band.
					lastEvent = SpeedState.e1;
					SetNextState (State.eEnter);
				}
				break;
				
			case SpeedState.e2:
				
				if(currentState == State.eEnter)
				{
					mySource.clip = medClip;
					if (lastEvent == SpeedState.e1)
					{
						currentPitch = medMinP;
					}
					else
					if (lastEvent == SpeedState.e3)
					{
						currentPitch = medMaxP;
					}
					
					SetPitch ();
					SetNextState (State.eIdle);
				}
				else if(currentState == State.eIdle)
				{	
					currentPitch = GetNewPtich (medMinSpeed, medMaxSpeed, medMinP, medMaxP);
					
					if (currentPitch == medMinP)
					{
						SetNextEvent (SpeedState.e1);
						SetNextState (State.eExit);
					}
					else if (currentPitch == medMaxP)
					{
						SetNextEvent (SpeedState.e3);
						SetNextState (State.eExit);
					}
				}
				else if(currentState == State.eExit)
				{
					SetNextState (State.eEnter);
				}
				break;
				
			case SpeedState.e3:
				if(currentState == State.eEnter)
				{
					mySource.clip = highClip;
					if (lastEvent == SpeedState.e2)
					{
						currentPitch = highMinP;
					}
					SetPitch ();
					SetNextState (State.eIdle);
				}
				else if(currentState == State.eIdle)
				{
					currentPitch = GetNewPtich (highMinSpeed, highMaxSpeed, highMinP, highMaxP);
					
					if (currentPitch == highMinP)
					{
						SetNextEvent (SpeedState.e2);
						SetNextState (State.eExit);
					}
					else if (currentPitch == highMaxP)
					{
					}
				}
				else if(currentState == State.eExit)
				{
					SetNextState (State.eEnter);
				}
				break;
			}
			
			// Committing here means a change picked in one frame is acted on by the next frame's
			// switch.
			currentState = nextState;
			speedEvent = nextEvent;
			
			SetPitch ();
		}
	}
	public void PlayAudio ()
	{
		if (mySource.isPlaying == false)
		{
			mySource.Play();
		}
	}
	public void StopAudio ()
	{
		mySource.Stop ();
	}
	public void SetSpeed (float speed)
	{
		loopSpeed = speed;
	}
	
	public void SetSpeedForWheelRpm (float wheelRpm)
	{
		// Example: 100 rpm gives 0.254 × 100 × 0.10472 ≈ 2.66 as the loop speed.
		loopSpeed = (0.254f * wheelRpm * 0.10472f);
	}
	
	void SetPitch ()
	{
		mySource.pitch = currentPitch;
	}
	void SetNextState (State state)
	{
		nextState = state;
	}
	void SetNextEvent (SpeedState state)
	{
		// lastEvent records the band being left, so the next band's Enter can choose its starting
		// pitch.
		lastEvent = speedEvent;
		nextEvent = state;
	}
	
	float GetNewPtich (float minSpeed, float maxSpeed, float minPitch, float maxPitch)
	{
		// Low band example: a speed of 17.5 in the range 10 to 25 gives v = 0.5, so the pitch is
		// 0.75, halfway between 0.5 and 1.0. Mathf.Lerp clamps its factor, so speeds at or past
		// either edge return exactly the edge pitch, which the equality tests in Update rely on. A
		// speed of 30 gives a pitch of 1.0.
		float v = (loopSpeed - minSpeed) / (maxSpeed - minSpeed);
		Mathf.Clamp01(v);
		return Mathf.Lerp (minPitch, maxPitch, v);
	}
	
	public void Kill ()
	{
		StartCoroutine (enumKillWait ());
	}
	
	IEnumerator enumKillWait ()
	{
		yield return new WaitForSeconds (isDeadTimerMax);
		isDead = true;
	}
}
