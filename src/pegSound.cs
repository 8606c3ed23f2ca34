/*
 * Plays a peg impact clip when the Wheel on the same object reports a hit, at most once per
 * maxPegPlayInterval, and goes silent for good once Kill has run.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Script that plays the peg sound
/// </summary>

[RequireComponent(typeof(AudioSource))]
public class pegSound : MonoBehaviour {


    Wheel peg; //Peg that we're plsying the sound depending on


    public AudioClip pegHit; //Clip that plays

    AudioSource theSource; //Audio source

    float lastHitTime;
    public float maxPegPlayInterval = 0.5f; //Inteval in which the source can play , to stop spamming of the clip

    bool isDead; //Is this object dea dor alive
    float isDeadTimerMax = 1; //ALittle time to allow the wheel to stop hitting the floor after reset

	// Use this for initialization
	void Start () 
    {
        theSource = GetComponent<AudioSource>(); //Load in component
        peg = GetComponent<Wheel>(); //Load in component
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        
            // Also ignores the first 0.2 s after level load and any hit while the previous clip is
            // still playing.
            if (!isDead && Time.timeSinceLevelLoad > 0.2f  &&   Time.time - lastHitTime > maxPegPlayInterval  && 
                 !theSource.isPlaying && peg.gethit())
            {
                lastHitTime = Time.time;
                theSource.PlayOneShot(pegHit);
            }
	}


    public void Kill()
    {
        StartCoroutine(enumKillWait());
    }

    /// <summary>
    /// isDead is only ever set to true, so after the 1 s delay this component stays silent.
    /// </summary>
    IEnumerator enumKillWait()
    {
        yield return new WaitForSeconds(isDeadTimerMax);
        isDead = true;
    }
}
