/*
 * Wraps Unity's Input for a gamepad layout: axis tests against thresholds, stick, trigger and
 * D-pad readers, and Down, Hold and Up checks for named buttons. Every name passed must exist as
 * an axis or button in the Input Manager, since Unity throws for unknown names. The left stick's X
 * comes from device tilt rather than from an axis.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour {

	public float tiltSensitivity;

	float L_stickYVel = 0.0f;
	float L_stickXVel = 0.0f;
	
	float R_stickYVel = 0.0f;
	float R_stickXVel = 0.0f;
	
	float L_oldPosX = 0.0f;
	float L_oldPosY = 0.0f;
	
	float R_oldPosX = 0.0f;
	float R_oldPosY = 0.0f;
	
	// Use this for initialization
	void Start ()
	{
		L_oldPosX = 0.0f;
		L_oldPosY = 0.0f;
		
		R_oldPosX = 0.0f;
		R_oldPosY = 0.0f;
	}
	
	void FixedUpdate ()
	{
	}
	/// <summary>
	/// Both bounds are excluded: with min -0.5 and max 0.5, an axis value of 0.5 gives false here
	/// but true in isInRangeInclusive.
	/// </summary>
	public bool isInRangeExclusive (string inputAxis, float min, float max)
	{
		if (	(Input.GetAxis (inputAxis) > min) && 
				(Input.GetAxis (inputAxis) < max ))
		{
			return true;
		}
		return false;
	}
	public bool isInRangeInclusive (string inputAxis, float min, float max)
	{
		if (	(Input.GetAxis (inputAxis) >= min) && 
				(Input.GetAxis (inputAxis) <= max ))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// The inclusive and exclusive variants differ only at the boundary value itself.
	/// </summary>
	public bool isLessThanInclusive (string inputAxis, float Value)
	{
		if (Input.GetAxis (inputAxis) <= Value)
		{
			return true;
		}
		return false;
	}
	public bool isLessThanExclusive (string inputAxis, float Value)
	{
		if (Input.GetAxis (inputAxis) < Value)
		{
			return true;
		}
		return false;
	}
	public bool isGreaterThanInclusive (string inputAxis, float Value)
	{
		if (Input.GetAxis (inputAxis) >= Value)
		{
			return true;
		}
		return false;
	}
	public bool isGreaterThanExclusive (string inputAxis, float Value)
	{
		if (Input.GetAxis (inputAxis) > Value)
		{
			return true;
		}
		return false;
	}

	
// All functions will now return with axis normalized to -1 -> 1
	
	public float getLStickX ()
	{
		// Example: a tilt x of 0.3 with tiltSensitivity 4 gives 1.2, which is clamped to 1; a
		// sensitivity of 0 keeps this at 0.
		return Mathf.Clamp (Input.acceleration.x * tiltSensitivity, -1, 1);
	}
	public float getLStickY ()
	{
		// Unlike X, the left stick's Y is a plain axis read, so its range and dead zone come from
		// the Input Manager settings.
		return Input.GetAxis ("Vertical");
	}
	public float getRStickY ()
	{
		return Input.GetAxis ("Vertical2");
	}
	public float getRStickX ()
	{
		return Input.GetAxis ("Horizontal2");
	}
	public float getLTrigger ()
	{
		return Input.GetAxis ("LTrigger");
	}
	public float getRTrigger ()
	{
		return Input.GetAxis ("RTrigger");
	}
	public int getDPadX ()
	{
		// The cast truncates toward zero, so values such as 0.7 or -0.7 read as 0, and only a full
		// press gives 1 or -1.
		return (int)Input.GetAxis ("D-PadX");
	}
	public int getDPadY ()
	{
		return (int)Input.GetAxis ("D-PadY");
	}
	
	public float getL_stickYVel ()
	{
		return L_stickYVel;
	}
	public float getL_stickXVel ()
	{
		return L_stickXVel;
	}
	public float getR_stickYVel ()
	{
		return R_stickYVel;
	}
	public float getR_stickXVel ()
	{
		return R_stickXVel;
	}
	
	/// <summary>
	/// Down is true only in the frame the button goes down, Hold in every frame it stays down, and
	/// Up only in the frame it is let go.
	/// </summary>
	public bool A_Down ()
	{
		return Input.GetButtonDown ("A");
	}
	public bool A_Hold ()
	{
		if (Input.GetButton ("A"))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// The Down and Up flags last one rendered frame, so they should be read from Update; a
	/// FixedUpdate poll can miss them.
	/// </summary>
	public bool A_Up ()
	{
		if (Input.GetButtonUp ("A"))
		{
			return true;
		}
		return false;
	}
	
	public bool B_Down ()
	{
		if (Input.GetButtonDown ("B"))
		{
			return true;
		}
		return false;
	}
	public bool B_Hold ()
	{
		if (Input.GetButton ("B"))
		{
			return true;
		}
		return false;
	}
	
	public bool B_Up ()
	{
		if (Input.GetButtonUp ("B"))
		{
			return true;
		}
		return false;
	}
	
	
	
	public bool X_Down ()
	{
		if (Input.GetButtonDown ("X"))
		{
			return true;
		}
		return false;
	}
	public bool X_Hold ()
	{
		if (Input.GetButton ("X"))
		{
			return true;
		}
		return false;
	}
	public bool X_Up ()
	{
		if(Input.GetButtonUp ("X"))
		{
			return true;
		}
		return false;
	}
	
	public bool Y_Down ()
	{
		if (Input.GetButtonDown("Y"))
		{
			return true;
		}
		return false;
	}
	public bool Y_Hold ()
	{
		if (Input.GetButton ("Y"))
		{
		 	return true;
		}
		return false;
	}
	public bool Y_Up ()
	{
		if (Input.GetButtonUp ("Y"))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The bumpers, Back, Start and stick clicks follow the same three-call pattern, each keyed by
	/// its own Input Manager button name.
	/// </summary>
	public bool RBumper_Down ()
	{
		if (Input.GetButtonDown ("RBumper"))
		{
			return true;
		}
		return false;
	}
	public bool RBumper_Hold ()
	{
		if (Input.GetButton ("RBumper"))
		{
			return true;
		}
		return false;
	}
	public bool RBumper_Up ()
	{
		if (Input.GetButtonUp ("RBumper"))
		{
			return true;
		}
		return false;
	}
	
	public bool LBumper_Down ()
	{
		if (Input.GetButtonDown ("LBumper"))
		{
			return true;
		}
		return false;
	}
	public bool LBumper_Hold ()
	{
		if (Input.GetButton ("LBumper"))
		{
			return true;
		}
		return false;
	}
	public bool LBumper_Up ()
	{
		if (Input.GetButtonUp ("LBumper"))
		{
			return true;
		}
		return false;
	}
	
	public bool Back_Down ()
	{
		if (Input.GetButtonDown ("Back"))
		{
			return true;
		}
		return false;
	}
	public bool Back_Hold ()
	{
		if (Input.GetButton ("Back"))
		{
			return true;
		}
		return false;
	}
	public bool Back_Up ()
	{
		if (Input.GetButtonUp ("Back"))
		{
			return true;
		}
		return false;
	}
	
	public bool Start_Down ()
	{
		if (Input.GetButtonDown ("Start"))
		{
			return true;
		}
		return false;
	}
	public bool Start_Hold ()
	{
		if (Input.GetButton ("Start"))
		{
			return true;
		}
		return false;
	}
	public bool Start_Up ()
	{
		
		if (Input.GetButtonUp ("Start"))
		{
			return true;
		}
		return false;
	}
	
	public bool RClick_Down ()
	{
		
		if (Input.GetButtonDown ("RClick"))
		{
			return true;
		}
		return false;
	}
	public bool RClick_Hold ()
	{	
		if (Input.GetButton ("RClick"))
		{
			return true;
		}
		return false;
	}
	public bool RClick_Up ()
	{	
		if (Input.GetButtonUp ("RClick"))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// LClick and RClick read the buttons with those names, which the Input Manager must define
	/// like every other name here.
	/// </summary>
	public bool LClick_Down ()
	{
		if (Input.GetButtonDown ("LClick"))
		{
			return true;
		}
		return false;
	}
	public bool LClick_Hold ()
	{	
		if (Input.GetButton ("LClick"))
		{
			return true;
		}
		return false;
	}
	public bool LClick_Up ()
	{	
		if (Input.GetButtonUp ("LClick"))
		{
			return true;
		}
		return false;
	}
}
