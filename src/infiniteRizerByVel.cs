/*
 * Drives a looping AudioSource whose pitch follows a speed value supplied through SetSpeed or
 * SetSpeedForWheelRpm. Update runs a two-level state machine: the event is either playing or
 * stoped, and each event steps through eEnter, eIdle and eExit. The eExit step of one event hands
 * over to the eEnter step of the other. Volume changes run in a coroutine that owns the fading
 * flag, and while that flag is set the per-frame pitch easing is skipped.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Script that creates a infinite rising sound simular to when scration on a game genie
/// </summary>

public class infiniteRizerByVel : MonoBehaviour
{
	public float MinP;                                            // The starting pitch of the audiosource.
    public float MaxP;                                            // The pitch the audiosource reaches at MaxSpeed, rising from MinP as the speed gets faster
    public float MinSpeed;                                                //Minimum speed
    public float MaxSpeed;                                              //Max speed
    public float lerpToPitchSpeed = 3f;
    public float minVol;
    public float maxVol;
    public float fadeSpeed;
	

	private float currentPitch;
    private float loopSpeed;                                               //The current speed

    private bool fading;

    //Contains expected states for state machine
    enum State { eEnter, eIdle, eExit } ;

    //Contains the current state
    private State currentState;

    //Contains the next state that will be transitioned to once finished
    private State nextState;


    enum eEvent { playing,stoped }

    eEvent currentEvent;
    eEvent lastEvent;
    eEvent nextEvent;

	public AudioClip Clip;  


    AudioSource mySource;

    void Start()
    {
        //Load component
        mySource = GetComponent<AudioSource>();

        loopSpeed = 0; //Set initial speed

        currentEvent = eEvent.stoped;
        lastEvent = currentEvent;
        nextEvent = currentEvent;
        

        //The starting state is idle
        nextState = State.eIdle;
        currentState = nextState;

        currentPitch = MinP;

        mySource.Play();
        mySource.clip = Clip;
        mySource.loop = true;
        mySource.volume = minVol;
       
    }



   void Update()
    {
       
        if (currentEvent == eEvent.playing) //If we're supposed to be playing
        {
            //Enter if state
            if (currentState == State.eEnter)
            {
                fadeVol(fadeSpeed, maxVol);
           
                SetNextState(State.eIdle);

            }
            //Idle if the state
            else if (currentState == State.eIdle)
            {
                // Falling below MinSpeed while playing starts the hand-over to stoped. On the
                // following frame the eExit branch fades down to minVol and resets the pitch.
                if (loopSpeed < MinSpeed) //If stationary
                {
                
                    SetNextState(State.eExit);

                }

                else if (mySource.volume != maxVol && !fading)
                {
                    fadeVol(fadeSpeed, maxVol);
                }
        
            }

            //Exit if state
            else if (currentState == State.eExit)
            {

                mySource.pitch = MinP; //Set pitch, before the fade holds it

                fadeVol(fadeSpeed, minVol);
                SetNextState(State.eEnter);
                SetNextEvent(eEvent.stoped);
            }

        }
        /////////////////////////STOPPED
        else if(currentEvent == eEvent.stoped)
        {
          
            
            if (currentState == State.eEnter)
            {
                SetNextState(State.eIdle);

            }
            //Idle if the state
            else if (currentState == State.eIdle)
            {

                if (loopSpeed >= MinSpeed) //If moving
                {
                    mySource.Play();
                    SetNextState(State.eExit);

                }

                else
                {
                    if (!fading)
                    {
                        mySource.pitch = MinP;
                        mySource.volume = minVol;
                    }

                }
        
            }

            else if (currentState == State.eExit)
            {
                SetNextState(State.eEnter);
                SetNextEvent(eEvent.playing);

                fadeVol(fadeSpeed, maxVol);

            }
        
        }
        

        //Find current pitch
         currentPitch = GetNewPtich(MinSpeed, MaxSpeed, MinP, MaxP);

       
        // Transitions take effect here, at the end of the frame. A branch that calls SetNextState
        // is followed by the new state's branch on the next Update.
        currentState = nextState;
        currentEvent = nextEvent;

        if (!fading)
        {
            SetPitch();
        }
    }

    public void PlayAudio()
    {
        if (!mySource.isPlaying)
        {
            mySource.Play();
        }
    }

    public void StopAudio()
    {
        mySource.Stop();
    }

    public void SetSpeed(float speed)
    {
        loopSpeed = speed; //Set the loop speed
    }
    public void SetSpeedForWheelRpm(float wheelRpm)
    {
        // Converts wheel rpm to the speed scale compared against MinSpeed and MaxSpeed; 100 rpm
        // gives 0.254 × 100 × 0.10472 ≈ 2.66.
        loopSpeed = 0.254f * wheelRpm * 0.10472f;
    }
    void SetPitch()
    {
        // Eases rather than jumps: with lerpToPitchSpeed 3 at 60 frames per second, each frame
        // covers 5% of the remaining gap to the target pitch.
        mySource.pitch = Mathf.Lerp(mySource.pitch, currentPitch, lerpToPitchSpeed*Time.deltaTime);
    }

    //Setss the next state to be transitioned to
    void SetNextState(State state)
    {
        nextState = state;
    }
    void SetNextEvent(eEvent evt)
    {
        lastEvent = currentEvent;
        nextEvent = evt;
    }


     float GetNewPtich(float minSpeed,float maxSpeed, float minPitch, float maxPitch) //Get new pitch based on loop speed
    {
        float speedFraction;

        // Maps loopSpeed to a fraction of the MinSpeed to MaxSpeed range. With MinSpeed 1,
        // MaxSpeed 11 and loopSpeed 6 the fraction is 0.5, giving a pitch halfway between minPitch
        // and maxPitch. Mathf.Lerp clamps the fraction, so speeds outside the range give exactly
        // minPitch or maxPitch.
        speedFraction = (loopSpeed - minSpeed) / (maxSpeed - minSpeed);

        Mathf.Clamp01(speedFraction);

        return Mathf.Lerp(minPitch, maxPitch, speedFraction);
    }

     #region fade
    void fadeVol(float speed,float vol)
    {
        // A request made while a fade is running is dropped, not queued, so a caller that needs
        // the target reached must ask again later.
        if (!fading)
        {
            StartCoroutine(enumFadeVolume(speed, vol));
            fading = true;
        }
    }

    IEnumerator enumFadeVolume(float speed, float vol)
    {
        fading = true;

        float holdVolume = mySource.volume;
        float holdPtich = mySource.pitch;
        float percentage = 0;

        // The fraction grows by deltaTime × speed each frame, so speed 2 fades over about half a
        // second, and speed must be positive for the loop to end. The pitch is held at its
        // starting value throughout the fade.
        while (percentage <= 1)
        {

            //Lerp values
            mySource.volume = Mathf.Lerp(holdVolume,vol,percentage);
            mySource.pitch = holdPtich;
            percentage += Time.deltaTime * speed;

            yield return new WaitForEndOfFrame();
        }

        // Sets the exact target because the last loop step can stop with a fraction below 1.
        mySource.volume = vol;
        fading = false;
    }

    #endregion


}
