/*
 * Plays one-shot clips for ramp tricks on a shared AudioSource, reached through the static
 * Instance set in Start. Each Play call marks the source as playing, so Update raises the volume
 * toward maxVolume. Stop and Kill both clear that mark and let the volume fall to silence.
 */
using UnityEngine;

/// <summary>
/// Script that plays each tricks SFX
/// </summary>

public class trickSoundFX : MonoBehaviour 
{
    public static trickSoundFX Instance; //Used to access this script 

    AudioSource mySource; //Sound source

    //SFX for ramp tricks
    public AudioClip barSpin;
    public AudioClip turnDownEnter;
    public AudioClip turnDownExit;
    public AudioClip crankFlip;

    public float maxVolume = 0.3f; //Max volume we can reach

    bool isPLaying; //Are we plsaying the sounds

    void Start()
    {
        Instance = this; //Set instance

        mySource = GetComponent<AudioSource>(); //Load in component

    }

    void Update()
    {
        //Lerp volume step at a set rate depending on wether we're are playin
        if (isPLaying)
        {
            // Rises at twice the fade-out rate: at 60 frames per second, about 13% of the gap per
            // frame going up versus 6.7% going down.
            mySource.volume = Mathf.Lerp(mySource.volume, maxVolume, Time.deltaTime * 8);
        }
        else
        {
            mySource.volume = Mathf.Lerp(mySource.volume, 0, Time.deltaTime * 4);
        }

    }

    public void PlayBarSpin()
    {
        isPLaying = true;


            // PlayOneShot leaves any clip already sounding running, so rapid tricks overlap on
            // this source.
            mySource.PlayOneShot(barSpin);
       
    }

    public void PlayTurnDownEnter()
    {
        isPLaying = true;

          mySource.PlayOneShot(turnDownEnter);
        
    }
    public void PlayTurnDownEXit()
    {
        isPLaying = true;

            mySource.PlayOneShot(turnDownExit);
        
    }
    public void PlayCrankFlip()
    {
        isPLaying = true;
        print("playCrank");

            mySource.PlayOneShot(crankFlip);
        
    }


    public void Stop()
    {
        isPLaying = false;
    }

    public void Kill()
    {
        isPLaying =false;
       
    }
}
