/*
 * Plays an impact sound on hard hits and starts a bail when this trigger touches anything not
 * tagged "body".
 */
using UnityEngine;

public class TriggerBodyBail : MonoBehaviour 
{

    #region private vars
    private AudioSource mySource = null;
    #endregion
    #region public vars
    public AudioClip clip = null;
    #endregion
    #region public floats
    public float impactVelMin = 0.0f;
    #endregion
    #region methods
    void Start() 
    {
        mySource = GetComponent<AudioSource>();
    }
    void Update()
    {
      
    }

    void OnCollisionEnter(Collision col)
    {
        // Only hits faster than impactVelMin make a sound, and a new sound never starts while one
        // is still playing.
        if (col.relativeVelocity.magnitude > impactVelMin)
        {
            if (!mySource.isPlaying)
            {
                mySource.PlayOneShot(clip);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag != "body")
        {
            RagDollManager.Instance.Bail();
        }
    }
    #endregion
}
