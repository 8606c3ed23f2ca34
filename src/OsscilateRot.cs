/*
 * Sets each local rotation axis to amplitude times sine of time times speed, swinging between
 * minus and plus the amplitude.
 */
using UnityEngine;

public class OsscilateRot : MonoBehaviour {

	public float xAmp;
	public float xSpeed;
	
	public float yAmp;
	public float ySpeed;

	public float zAmp;
	public float zSpeed;

	Transform myTransform;

	void Start () {
		myTransform = transform;
	}
	
	void Update () {
		float time = Time.time;

		myTransform.localEulerAngles = new Vector3 (xAmp * Mathf.Sin (time * xSpeed), yAmp * Mathf.Sin (time * ySpeed), zAmp * Mathf.Sin (time * zSpeed));
	}
}
