/*
 * Records which parts of the bike touch something during each physics step, chosen by the tag of
 * this object's own collider in each contact: back or front pegs, or back or front wheel. Peg
 * contact also sets isGrinding. FixedUpdate clears every flag, and the collision callbacks that
 * follow in the same step set them again, so a flag stays true only while its contact lasts.
 */
using UnityEngine;

public class ImpactCollider : MonoBehaviour {
	public static ImpactCollider Instance;

	public bool backPegGrounded;
	public bool frontPegGrounded;

	public bool backWheelGrounded;
	public bool frontWheelGrounded;

	public bool isGrinding;

	void Start () {
		Instance = this;

	}

	void FixedUpdate(){
		backPegGrounded = false;
		frontPegGrounded = false;

		backWheelGrounded = false;
		frontWheelGrounded = false;
		
		isGrinding = false;
	}
	
	void OnCollisionStay (Collision collision) {
		
		ContactPoint[] contacts = collision.contacts;
		int length = contacts.Length;
		
		for (int i = 0; i < length; i++)
		{
			// The else-if chain lets each contact set at most one flag, and colliders with none of
			// the four tags are skipped.
			if(contacts[i].thisCollider.tag == "backPegs"){
				backPegGrounded = true;
				isGrinding = true;
			} 
			
			else if(contacts[i].thisCollider.tag == "frontPegs"){
				frontPegGrounded = true;
				isGrinding = true;
			} 
			
			else if(contacts[i].thisCollider.tag == "backWheel"){
				backWheelGrounded = true;
			} 
			
			else if(contacts[i].thisCollider.tag == "frontWheel"){
				frontWheelGrounded = true;
			} 
			
		}
	}


	void OnCollisionEnter (Collision collision) {
		int length = collision.contacts.Length;
		ContactPoint[] contacts = collision.contacts;
		
		// All flags are cleared first, so flags set earlier in the step by other collisions are
		// dropped unless this collision's contacts set them again.
		backPegGrounded = false;
		frontPegGrounded = false;
		
		backWheelGrounded = false;
		frontWheelGrounded = false;
		
		isGrinding = false;
		
		for (int i = 0; i < length; i++)
		{
			if(contacts[i].thisCollider.tag == "backPegs"){
				backPegGrounded = true;
				isGrinding = true;
			} 
			
			else if(contacts[i].thisCollider.tag == "frontPegs"){
				frontPegGrounded = true;
				isGrinding = true;
			} 
			
			else if(contacts[i].thisCollider.tag == "backWheel"){
				backWheelGrounded = true;
			} 
			
			else if(contacts[i].thisCollider.tag == "frontWheel"){
				frontWheelGrounded = true;
			} 
			
		}
	}

	public bool GetBackPegGrounded(){
		return backPegGrounded;
	}
	
	public bool GetFrontPegGrounded(){
		return frontPegGrounded;
	}
	
	public bool GetBackWheelGrounded(){
		return backWheelGrounded;
	}
	
	public bool GetFrontWheelGrounded(){
		return frontWheelGrounded;
	}

	public bool IsGrinding(){
		return isGrinding;
	}
}
