/*
 * Turns a touch held on the shield button into a virtual thumbstick: the first held frame records
 * the touch point as centre, then StickMover is moved by the drag offset, clamped to MaxDistance,
 * and scaled into stickPos. The stick angle, measured clockwise from straight up, is cut into
 * numberOfTricks equal sectors; past launchTrickMagRadius the sector sets currentTrickID and its
 * On/Off icon pair swaps. UpdateState turns each state change into a one-frame eEnter event that
 * triggers resets. Other code reads results through IsHeld, StickPos and GetCurrentID, or resets
 * everything with SetHeldOff.
 */
using UnityEngine;
using System.Collections;

public class MobileJoyStick : MonoBehaviour
{
public GameObject[]	OnImages;
public GameObject[]	OffImages;

public static MobileJoyStick Instance;
public int numberOfTricks;

private bool isHeld;
public TouchButtonLogic buttonLog;
public TouchButtonLogic shieldLog;

public GUITexture StickMover;
public float MaxDistance;
private float stickRestriction = 300.0f;
public float launchTrickMagRadius = 0.8f;

public Transform thumbStickTrans;

private Rect startPos;
private Vector2 stickPos;
private Vector2 initTouchPos;
private Vector2 lastHoldPos = Vector3.zero;
private float angle;
private int currentTrickID;
private int lastID;

private float degreePerTrick;

public enum eEvent
{
	eEnter,
	eIdle,
	eExit
}

public enum eState
{
	eDown,
	eUp
}

eState currentState;
eState lastState;
eEvent currentEvent;
eEvent lastEvent;

	// Use this for initialization
	void Start()
	{
		Instance = this;
		stickPos = Vector3.zero;
		currentState = eState.eUp;
		startPos = StickMover.pixelInset;
		// Sector width in degrees; with 8 tricks each sector spans 45.
		degreePerTrick = 360.0f / numberOfTricks;
		lastID = currentTrickID = -1;
		
		for(int i = 0; i < numberOfTricks; ++i)
		{
		OnImages[i].SetActive(false);
		}
		
	}
	// Update is called once per frame
	void LateUpdate()
	{
	UpdateState();	
		
	if(isHeld == false  && buttonLog.IsHeld() == true)
	{
		initTouchPos = Vector3.zero;
		this.StickMover.pixelInset = startPos;
		this.stickPos = Vector2.zero;
		
		isHeld = true;
		StartCoroutine(enumHitHold());
	}
	
	if(isHeld == true)
	{	
		if(shieldLog.IsHeld() == true)
		{
		buttonLog.SetHeld(true);
		currentState = eState.eDown; //shield is held stick pos calculations.
		
		
		Vector2 holdPos = shieldLog.GetHoldPos();
		
			// eEnter lasts only the frame the state flips to eDown, so the centre is captured once
			// per hold.
			if(currentEvent == eEvent.eEnter) //when player just touched shield assign stick to
			{		 						//the hold position
				initTouchPos = holdPos;
			}
			Vector2 dir		= holdPos - initTouchPos; //direction player moved the stick
			
			if(dir.magnitude >= this.MaxDistance)
			{
			holdPos = initTouchPos + (dir.normalized * this.MaxDistance); //direction player moved the stick
			}
			
		
		// The inset holds the offset from the centre; with MaxDistance 100, a drag of (150, 0) is
		// clamped to (100, 0), giving stickPos (1, 0).
		StickMover.pixelInset = new Rect(holdPos.x - initTouchPos.x, holdPos.y - initTouchPos.y, 0,0);
		
		stickPos = new Vector2(StickMover.pixelInset.x/ this.MaxDistance, StickMover.pixelInset.y/ this.MaxDistance);
		}
		else
		{
			// With the shield released the hold ends, the stick is up and reads zero, so no trick
			// is picked this frame.
			stickPos = Vector2.zero;
			isHeld = false;
			currentState = eState.eUp;
		}
	}
	else
	{
		currentState = eState.eUp;
		
		if(currentEvent == eEvent.eEnter)
		{
			initTouchPos = Vector3.zero;
			lastHoldPos = Vector3.zero;
			this.StickMover.pixelInset = startPos;
		}
	}
	
		currentEvent = eEvent.eIdle;
		SetAngle();
		
		currentTrickID = -1;
		
		if(stickPos.sqrMagnitude > this.launchTrickMagRadius * this.launchTrickMagRadius)
		{
		
		// The sector centred on straight up wraps across 0/360, so it is tested apart and mapped
		// to trick 1; with 8 tricks that is above 337.5 or below 22.5 degrees.
		if(angle > 360.0f - (degreePerTrick * 0.5f) || angle < (degreePerTrick * 0.5f) )
		{
		currentTrickID = 1;
		}
		else
		{
		
			for(int i = 0; i < numberOfTricks; ++i)
			{
				float trickStart = (degreePerTrick * 0.5f) + (degreePerTrick * i);
			
				if(angle > trickStart && angle < trickStart + degreePerTrick)
				{
					// With 8 tricks, i = 0 covers 22.5 to 67.5 degrees and gives ID 8, while i = 6
					// gives ID 2.
					currentTrickID = (i - numberOfTricks) * -1;
					break;
				}
			}
			
		}
		}
		
		// Icons change only when the ID changes: all pairs go off, then the pair at index ID - 1
		// goes on.
		if (currentTrickID != lastID)
		{
			for(int i = 0; i < numberOfTricks; ++i)
			{
			OnImages[i].SetActive(false);
			OffImages[i].SetActive(true);
			}
			
			if(currentTrickID != -1)
			{
			OnImages[currentTrickID-1].SetActive(true);
			OffImages[currentTrickID-1].SetActive(false);
			}
		}
		
		lastID = currentTrickID;
	
	}
	
	/// <summary>
	/// lastState starts at eDown, the enum default, while Start sets eUp, so the first frame raises
	/// eEnter.
	/// </summary>
	void UpdateState()
	{
		if(lastState != this.currentState)
		{
		lastState = this.currentState;
		currentEvent = eEvent.eEnter;
		}
	}
	
	public bool IsHeld()
	{
	return isHeld;
	}
	
	public Vector2 StickPos()
	{
	return stickPos;
	}
	
	public void SetHeld(bool held)
	{
	buttonLog.SetHeld(held);
	}
	
	void SetAngle()
	{
		angle = Mathf.Atan2(stickPos.x, stickPos.y) * Mathf.Rad2Deg;
		
		if(angle < 0)
			angle += 360.0f;
	}
	
	
	
	public int GetCurrentID()
	{
		return currentTrickID;
	}
	
	void RunningTrick()
	{
	}

IEnumerator enumHitHold()
{
	float waitTime = Time.time;

	
	while(Time.time - waitTime < 0.2f)
	{
		currentTrickID = -1;	
		yield return null;
	}
}

	/// <summary>
	/// Returns the stick to released and centred from outside and clears the button's held flag;
	/// the icons follow on the next LateUpdate.
	/// </summary>
	public void SetHeldOff()
	{
		isHeld = false;
		currentState = eState.eUp;
		
		initTouchPos = Vector3.zero;
		lastHoldPos = Vector3.zero;
		this.StickMover.pixelInset = startPos;
		stickPos = Vector2.zero;
		currentTrickID = -1;
		
		buttonLog.SetHeld(false);
		
	}
}
