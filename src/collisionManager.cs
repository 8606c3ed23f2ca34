/*
 * Tracks which of four tagged colliders on this body (back wheel, front wheel, back peg, front
 * peg) are touching something, with one flag for each. Each physics step clears the flags and
 * every collision still touching sets them again from its contact points; leaving any collision
 * clears all four.
 */
using UnityEngine;

public class collisionManager : MonoBehaviour {

    bool backWheelGrounded;
    bool frontWheelGrounded;
    bool backPegGrounded;
    bool frontPegGrounded;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void FixedUpdate()
    {
        this.backWheelGrounded = false;

        this.frontWheelGrounded = false;

        this.backPegGrounded = false;

        this.frontPegGrounded = false;
    }



    void OnCollisionExit(Collision collision)
    {
        
            this.backWheelGrounded = false;

            this.frontWheelGrounded = false;

            this.backPegGrounded = false;

            this.frontPegGrounded = false;



    }
    /// <summary>
    /// Runs for each collision that is still touching. FixedUpdate has cleared the flags, so a part
    /// that stopped touching this step reads false. Matching on thisCollider checks this object's
    /// own collider, not the other body's.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            Debug.DrawRay(contact.point, contact.normal, Color.white);

                if (contact.thisCollider.tag == "backWheel")
                {
                    
                    backWheelGrounded = true;
                }
                if (contact.thisCollider.tag == "frontWheel")
                {
                    frontWheelGrounded = true;
                }
                if (contact.thisCollider.tag == "backPeg")
                {

                    backPegGrounded = true;
                }
                if (contact.thisCollider.tag == "frontPeg")
                {
                    frontPegGrounded = true;
                }
        }
    }
}
