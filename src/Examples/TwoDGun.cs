/*
 * On each shootButton press, triggers the Shoot animation and fires a rocket from the gun along x
 * at speed, toward whichever side the root's TwoDPlayerControl faces.
 */
using UnityEngine;
using TouchControlsKit;

namespace Examples
{
public class TwoDGun : MonoBehaviour {
	public Rigidbody2D rocket;	

	TwoDPlayerControl playerCtrl;
	Animator anim;
	
	public float speed = 20f;


	void Awake()
	{
		// Setting up references.
		anim = transform.root.gameObject.GetComponent<Animator>();
		playerCtrl = transform.root.GetComponent<TwoDPlayerControl> ();
	}
	

	void Update ()
	{
		if (InputManager.GetButtonDown ("shootButton")) 
		{
			anim.SetTrigger("Shoot");

			if(playerCtrl.facingRight)
			{
				var bulletInstance = Instantiate(rocket, transform.position, Quaternion.Euler(new Vector3(0,0,0))) as Rigidbody2D;
				bulletInstance.velocity = new Vector2(speed, 0);
			}
			
			else
			{
				// The 180-degree z turn points the rocket left to match its negative velocity.
				var bulletInstance = Instantiate(rocket, transform.position, Quaternion.Euler(new Vector3(0,0,180f))) as Rigidbody2D;
				bulletInstance.velocity = new Vector2(-speed, 0);
			}
		}
	}
}
}
