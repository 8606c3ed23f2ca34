/*
 * Every frame, places this object at the target's position raised by height along world y;
 * rotation is not copied.
 */
using UnityEngine;

public class ShadowFallow : MonoBehaviour {
public float height;
public Transform target;
Transform myTransform;
	// Use this for initialization
	void Start () {
	myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
	myTransform.position = target.position + new Vector3(0f, height, 0f);
	}
}
