/*
 * Plays a squeak clip when the Wheel on this object reports a hit while motion.IsMovingForwards()
 * is false, at most once per maxwheelPlayInterval.
 */
using UnityEngine;


/// <summary>
/// Script that plays the wheel sound when skidding across the floor
/// </summary>

[RequireComponent(typeof(AudioSource))]
public class wheelSqueek : MonoBehaviour
{


    Wheel wheel; //Wheel reference

    public Motion motion;

    public AudioClip wheelHit; //Clip to play

    AudioSource theSource; //Audio source

    float lastHitTime;
    public float maxwheelPlayInterval = 0.5f; //Inteval in which the source can play , to stop spamming of the clip


    // Use this for initialization
    void Start()
    {
        theSource = GetComponent<AudioSource>(); //Load in component
        wheel = GetComponent<Wheel>(); //Load in component

    }

    // Update is called once per frame
    void Update()
    {

        // All four checks must pass. Because the source must also be idle, a clip longer than the
        // interval blocks repeats too.
        if (Time.time - lastHitTime > maxwheelPlayInterval &&
             !theSource.isPlaying && wheel.gethit()  && !motion.IsMovingForwards() )
        {
            lastHitTime = Time.time;
            theSource.PlayOneShot(wheelHit);
        }
    }



}
