/*
 * Sways an object back and forth along its own right, up and forward axes, each with its own
 * amplitude, speed and phase, and can glide it back to where it started. While run is true, each
 * physics step adds a sine-shaped offset. OSCStop clears run and eases the object home with a
 * coroutine, and OSCRun resumes the sway from wherever the object is.
 */
using UnityEngine;
using System.Collections;

public class Ossiclate : MonoBehaviour 
{
    #region public vars
    public float XAmplitude = 0.0f;
    public float XSpeed = 0.0f;
    public float XPhase = 0.0f;
    public float YAmplitude = 0.0f;
    public float YSpeed = 0.0f;
    public float YPhase = 0.0f;
    public float ZAmplitude = 0.0f;
    public float ZSpeed = 0.0f;
    public float ZPhase = 0.0f;
    #endregion

    #region private vars
    private float averageSpeed = 0.0f;
    private Vector3 originalPos;
    private bool run = true;

    #endregion

    #region methos

    void Start () 
    {
        originalPos = transform.position;
    
    }

    void FixedUpdate () 
    {
        if (run)
        {
            OssicilateX(XAmplitude, XSpeed, XPhase);
            OssicilateY(YAmplitude, YSpeed, YPhase);
            OssicilateZ(ZAmplitude, ZSpeed, ZPhase);
        }
    }

    void Update()
    {
        averageSpeed = (YSpeed + XSpeed + ZSpeed) / 3.0f;
    }

    private void OssicilateX(float amplitude, float speed, float phase)
    {
        // The sine sets how far the object moves this step, not where it is, so it wanders around
        // the start point; at amplitude 2 and its peak, with 0.02 seconds per step, it moves 0.04
        // along the axis.
        float amount = amplitude * Mathf.Sin((Time.time) * speed + phase) * Time.deltaTime;
        transform.position += transform.right * amount;
    }

    private void OssicilateY(float amplitude, float speed, float phase)
    {
        float amount = amplitude * Mathf.Sin((Time.time) * speed + phase) * Time.deltaTime;
        transform.position += transform.up * amount;
    }

    private void OssicilateZ(float amplitude, float speed, float phase)
    {
        float amount = amplitude * Mathf.Sin((Time.time) * speed + phase) * Time.deltaTime;
        transform.position += transform.forward * amount;
    }

    private IEnumerator returnHome()
    {
        while (this.gameObject.activeInHierarchy)
        {
            // Each frame moves averageSpeed * deltaTime of the remaining way home, and the loop
            // stops once the object is within 0.001 of its start position.
            transform.position = Vector3.Lerp(transform.position, originalPos, averageSpeed * Time.deltaTime);

            if ((originalPos - transform.position).magnitude <= 0.001f)
            {
                break;
            }
            yield return null;
        }
    }

    private void OnDisable()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(returnHome());
        }
    }

    public void OSCStop()
    {
        run = false;

        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(returnHome());
        }
    }

    public void OSCRun()
    {
        StopAllCoroutines();
        run = true;
    }
    #endregion
}
