/*
 * Plays a MenuFX sound when the TouchButtonLogic on the same object reports a hit or a release.
 * Each sound sets a flag that blocks that sound for holdEventTime seconds, so a state that stays
 * true over several frames plays only once.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(TouchButtonLogic))]
public class ButtonSound : MonoBehaviour {

    private TouchButtonLogic button;
    public bool HitSoundActive = true;

    public bool ReleaseSoundActive=true;
    
    public int HitSoundID;
    public int ReleaseSoundID;

    private float holdEventTime = 0.3f;

    private bool hasPlayedHitSound;

    private bool hasPlayedReleaseSound;

	// Use this for initialization
	void Start () {
        button = GetComponent<TouchButtonLogic>();
	}
	
	// Update is called once per frame
	void Update () {
        if (HitSoundActive && !hasPlayedHitSound && button.IsHit())
        {
            // The flag is set before the sound plays, so later Update calls in the window skip
            // this branch.
            hasPlayedHitSound = true;
            StartCoroutine(enumEventHitHold());
            MenuFX.Instance.PlaySound(HitSoundID);

        }
        if( ReleaseSoundActive && !hasPlayedReleaseSound && button.IsReleased())
        {
            hasPlayedReleaseSound = true;
            StartCoroutine(enumEventReleaseHold());
            MenuFX.Instance.PlaySound(ReleaseSoundID);

        }

	
	}

    IEnumerator enumEventHitHold()
    {

        // realtimeSinceStartup keeps the 0.3 s window running even when Time.timeScale is zero.
        float currentTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - currentTime < holdEventTime)
        {
            yield return null;
        }
        hasPlayedHitSound = false;
    }
    IEnumerator enumEventReleaseHold()
    {

        float currentTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - currentTime < holdEventTime)
        {
            yield return null;
        }
        hasPlayedReleaseSound = false;
    }
}
