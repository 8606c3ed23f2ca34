/*
 * Turns touches over a GUITexture into hit, held and released states that other scripts poll.
 * Update claims a touch that begins over the texture by its list index, tracks it while it stays
 * over, and frees the index on end, cancel or sliding off; hit and release are short pulses that
 * coroutines clear.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(GUITexture))]
public class TouchButtonRevised : MonoBehaviour
{
	public bool NeedsMultiTouch; //sets if there can be multi-touch with this touch input

	public bool TouchInitImportance = false; //sets if only the function is the first touch, move the touch input position

	/// <summary>
	/// When set, each enable starts a coroutine that keeps held and released cleared until no
	/// finger is on the screen.
	/// </summary>
	public bool NeedsHandsOffOnEnable;

	private GUITexture thisTexture; //sets texture for the input
	private bool isHit; //sets touch input activation
	private bool isReleased;
	private bool isHeld;
	private Vector2 holdPosition; //sets return pos of hold on to

	private Vector2 hitPosition;


	private Vector2 releasePosition; //sets return pos of hold on to

	private Vector2 originalPos;

	private int touchOrderID; //identifies the finger touching the screen

	void Start()
	{
		originalPos = new Vector2(transform.position.x, transform.position.y);
		// -1 means no touch is claimed; Update treats -2 the same.
		touchOrderID = -1;
		holdPosition = Vector2.zero;
		hitPosition = Vector2.zero;
		releasePosition = Vector2.zero;
		isHit = false;
		isReleased = false;
		isHeld = false;
		// Get the GUITexture of the button.
		thisTexture = GetComponent<GUITexture>();
	}

	private void OnEnable()
	{
		if(NeedsHandsOffOnEnable == true)
		{
			StartCoroutine(enumWaitForHandsFree());
		}
	}

	private IEnumerator enumWaitForHandsFree()
	{
		touchOrderID = -1;
		isHeld = false;
		isReleased = false;
		// Clears both flags again once per frame until every finger has lifted, then ends;
		// touchOrderID is left to Update.
		while(Input.touches.Length >0)
		{
			isHeld = false;
			isReleased = false;
			print ("HOLDING");
			yield return null;
		}
	}

	private void OnDisable()
	{
		isHit = false;
		isReleased = false;
		isHeld = false;
		touchOrderID = -1;
	}

	private void Update()
	{
		if(Input.touches.Length > 0) //checks for touch on screen
		{
			for(int touchCount = Input.touchCount, i = 0; i < touchCount; ++i)
			{
				// A touch is examined only while none is claimed or when it is the claimed one; i
				// is its position in this frame's touch list, not its fingerId.
				if(touchOrderID == -2|| touchOrderID == -1 || touchOrderID == i) // check if the order is correct and their is no multitouch if so
				{
					Touch touchReadRevised = Input.GetTouch(i); //reads touch
					Vector2 tempPos = touchReadRevised.position; //gets touch pos
					print(thisTexture.GetScreenRect());
					print(thisTexture.GetScreenRect().Contains(tempPos));
					if(thisTexture.HitTest(new Vector3(tempPos.x,tempPos.y,0))) //sees if the the touch is over the input
					{
						if(touchReadRevised.phase == TouchPhase.Began) //just touching the button
						{
							// The index is claimed even while a hit is still pulsing, so a quick
							// second tap takes the claim but raises no new hit.
							touchOrderID = i; //give order
							if(isHit != true) //if recently hit do not allow another button hit
							{
								// With TouchInitImportance the hold starts at the touch point;
								// otherwise it is zero until a Stationary or Moved phase updates
								// it.
								if(TouchInitImportance == true)
								{
									holdPosition = tempPos; //retrns touch pos
								}
								else
								{
									holdPosition = Vector2.zero;
								}
								isHit = true;

								hitPosition = tempPos;

								StartCoroutine(HoldHit());
							}
							isHeld = true;
						}
						else if(touchReadRevised.phase == TouchPhase.Stationary)
						{
							holdPosition = tempPos;

						}
						else if(touchReadRevised.phase == TouchPhase.Moved) //draging on screen
						{
							holdPosition = tempPos; //retrns touch pos
						}
						else if(touchReadRevised.phase == TouchPhase.Canceled || touchReadRevised.phase == TouchPhase.Ended) //stops touching screen
						{
							holdPosition = originalPos;
							if(touchOrderID != -1)
							{
								if(NeedsMultiTouch)
									MultiTouchLogicManager.Instance.RemoveAnId(touchOrderID); //available the touch's position order as not being used
								touchOrderID = -1;
							}
							// A release still pulsing is not restarted, so releasePosition keeps
							// the earlier lift point until HoldRelease clears it.
							if(isReleased == false)
							{
								isReleased = true;
								releasePosition = tempPos;
								StartCoroutine(HoldRelease());
							}
							isHeld = false;
						}
						else
						{
							if(touchOrderID != -1)
							{
								if(NeedsMultiTouch)
									MultiTouchLogicManager.Instance.RemoveAnId(touchOrderID); //available the touch's position order as not being used
								touchOrderID = -1;
							}
							isHeld = false;
						}
					}
					else
					{
						// A held touch sliding off the texture drops the claim without raising a
						// release.
						if(touchOrderID != -1 && isHeld)
						{
							if(NeedsMultiTouch)
								MultiTouchLogicManager.Instance.RemoveAnId(touchOrderID); //available the touch's position order as not being used
							touchOrderID = -1;
							isHeld = false;
						}
					}
				}
			}
		}
		else
		{
			// With no touches the claim and hold drop, while pending hit and release pulses are
			// left to their coroutines.
			touchOrderID = -1;
			isHeld = false;
		}
	}
	//returns hit
	public bool IsHit()
	{
		return isHit;
	}

	public bool IsReleased()
	{
		return isReleased;
	}

	//returns held
	public bool IsHeld()
	{
		return isHeld;
	}
	public void SetHeld(bool newStateHold)
	{
		isHeld = newStateHold;
	}
	//return hit pos
	public Vector2 GetHitPos()
	{
		return hitPosition;
	}
	//return holdLocation
	public Vector2 GetHoldPos()
	{
		return holdPosition;
	}

	public Vector2 GetReleasePos()
	{
		return releasePosition;
	}

	//holds hit for length of time
	IEnumerator HoldHit()
	{
		// isHit stays true for the rest of this frame and all of the next, then resets together
		// with the hit position.
		yield return new WaitForEndOfFrame(); 
		yield return new WaitForEndOfFrame(); 
		hitPosition = Vector2.zero;
		isHit = false;
	}

	//holds release for length of time
	IEnumerator HoldRelease()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		releasePosition = Vector3.zero;
		isReleased = false;
	}

	public void ShiftDown()
	{
		// From -1 this gives -2, which Update still treats as unclaimed.
		if(isHit)
		{
			touchOrderID = touchOrderID-1;
		}
	}

	public int GetTouchID()
	{
		return touchOrderID;
	}
}
