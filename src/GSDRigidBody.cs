/*
 * On wake, immediately removes any Rigidbody from this object, leaving it with no physics body.
 */
using UnityEngine;

public class GSDRigidBody : MonoBehaviour {
    Rigidbody RB;
    public float MinCollVelocity = 2.0f;
	
    void Awake() 
	{
        RB = transform.GetComponent<Rigidbody>();
        if(RB!=null) DestroyImmediate(RB);
    }
}
