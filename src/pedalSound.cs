/*
 * Plays pedal clips as one-shots on a shared AudioSource. While playing, it eases the source's
 * volume toward maxVolume; after Stop, it eases the volume toward silence. The static Instance is
 * set in Start, so callers reach whichever component started last.
 */
using UnityEngine;


/// <summary>
/// Script that plays the pedal sound audio
/// </summary>

public class pedalSound : MonoBehaviour {

    public static pedalSound Instance; //Used to access this script 

    AudioSource mySource; //Sound source

    //The two SFX used for the peddle sound
    public AudioClip pedal1;
    public AudioClip pedal2;

    public float maxVolume = 0.2f; //Max volume we can reach

    bool isPLaying; //Are we plsaying the sounds

	void Start () 
    {
        Instance = this; //Set instance

        mySource = GetComponent<AudioSource>(); //Load in component
	
	}
	
	void Update () 
    {
        //Lerp volume step at a set rate depending on wether we're are playin
        if (isPLaying)
        {
            // At 60 frames per second each frame closes about 6.7% of the gap. Because the
            // one-shots play through this source, Stop also fades clips that are still sounding.
            mySource.volume = Mathf.Lerp(mySource.volume, maxVolume, Time.deltaTime * 4);
        }
        else
        {
            mySource.volume = Mathf.Lerp(mySource.volume, 0, Time.deltaTime * 4);
        }
       
	}

    public void PlayPedal1()
    {
        isPLaying = true;

        mySource.PlayOneShot(pedal1);
    }

    public void PlayPedal2()
    {

        isPLaying = true;

        mySource.PlayOneShot(pedal2);
    }

    public void Stop()
    {
        isPLaying = false;
    }
}
