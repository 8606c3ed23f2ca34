/*
 * Turns touches on a GUITexture's screen area into button state that other scripts poll. It sets a
 * short-lived hit flag when a touch begins on the button, a held flag while that touch stays on
 * it, and a short-lived released flag when the touch ends there. touchOrderID records which touch
 * index owns the button, so once it is taken only that index is checked. Buttons marked
 * NeedsMultiTouch also release that index in MultiTouchLogicManager when the touch leaves.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (GUITexture))]
public class TouchButtonLogic : MonoBehaviour 
{
	public bool NeedsMultiTouch = false;
	public bool TouchInitImportance = false;
	public bool NeedsHandsOffOnEnable = false;
	
	Rect screenRect;
	int touchOrderID = -1;
	
	private GUITexture thisTexture = null;
	private bool isHit = false;
	private bool isReleased = false;
	private bool isHeld = false;
	private Vector2 holdPosition = Vector2.zero;
	private Vector2 hitPosition = Vector2.zero;
	private Vector2 releasePosition = Vector2.zero;
	private Vector2 originalPos = Vector2.zero;
	
	// Use this for initialization
	void Start () 
	{
		originalPos = new Vector2 (transform.position.x, transform.position.y);
		touchOrderID = -1;
		holdPosition = Vector2.zero;
		hitPosition = Vector2.zero;
		releasePosition = Vector2.zero;
		isHit = false;
		isReleased = false;
		isHeld = false;
		thisTexture = GetComponent<GUITexture> ();
		// The hit area is captured once, so moving or resizing the texture later does not change
		// where touches register.
		screenRect = thisTexture.GetScreenRect ();
	}
	void OnEnable ()
	{
		if (NeedsHandsOffOnEnable)
		{
			StartCoroutine (enumWaitForHandsFree ());
		}
	}
	/// <summary>
	/// For as long as any finger is on the screen after enabling, held and released are cleared
	/// once per frame; isHit is left alone.
	/// </summary>
	IEnumerator enumWaitForHandsFree ()
	{
		touchOrderID = -1;
		isHeld = false;
		isReleased = false;
		while (Input.touches.Length > 0)
		{
			isHeld = false;
			isReleased = false;
			print ("HOLDING");
			yield return null;
		}
	}
	void OnDisable ()
	{
		isHit = false;
		isReleased = false;
		isHeld = false;
		touchOrderID = -1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.touches.Length > 0)
		{
			for (int touchCount = Input.touchCount, i = 0; i < touchCount; i++)
			{
				// -1 and -2 mean no touch owns the button, so every touch index is tested;
				// otherwise only the owning index is.
				if (touchOrderID == -2 || touchOrderID == -1 || touchOrderID == i)
				{
					// If touch is on the same level as the pervious
					//     finsihed button touch or if touchOrderID
					//     is not set to be checked against
					Touch tempT = Input.GetTouch (i);
					Vector2 touchPos = tempT.position;
						
					
					if (screenRect.Contains (touchPos))
					{
						if (tempT.phase == TouchPhase.Began)
						{
							{
								touchOrderID = i;
							}
							if (isHit == false)
							{
								// With TouchInitImportance off, the hold position stays zero until
								// the touch moves or rests on the button.
								if (TouchInitImportance)
								{
									holdPosition = touchPos;
								}
								else
								{
									holdPosition = Vector2.zero;
								}
								isHit = true;
								hitPosition = touchPos;
								
								// isHit is cleared after two end-of-frame waits, so pollers see it
								// for about two frames; HoldRelease keeps isReleased for five.
								StartCoroutine (HoldHit ());
							}
							isHeld = true;
						} 
						else if (tempT.phase == TouchPhase.Moved)
						{
							holdPosition = touchPos;
						} 
						else if (tempT.phase == TouchPhase.Stationary)
						{
							holdPosition = touchPos;
						}
						else if (tempT.phase == TouchPhase.Ended || tempT.phase == TouchPhase.Canceled)
						{
							holdPosition = originalPos;
							if (touchOrderID != -1) 
							{
								if (NeedsMultiTouch)
								{
									MultiTouchLogicManager.Instance.RemoveAnId (touchOrderID);
								}
								touchOrderID = -1;
							}
							if (isReleased == false)
							{
								isReleased = true;
								releasePosition = touchPos;
								StartCoroutine (HoldRelease ());
							}
							isHeld = false;
						}
						else
						{
							if (touchOrderID != -1) 
							{
								if (NeedsMultiTouch)
								{
									MultiTouchLogicManager.Instance.RemoveAnId (touchOrderID);
								}
								touchOrderID = -1;
							}	
							isHeld = false;
						}
					}
					else if (touchOrderID != -1 && isHeld)
					{
						// A held touch that slides off the button drops the hold without setting
						// released.
						if (NeedsMultiTouch)
						{
							MultiTouchLogicManager.Instance.RemoveAnId (touchOrderID);
						}
						touchOrderID = -1;
						isHeld = false;
					}
				}
			}
		}
		else
		{
			// With no touches at all the button is freed, while isHit and isReleased run out on
			// their own timers.
			touchOrderID = -1;
			isHeld = false;
		}
	}
	
	public bool IsHit ()
	{
		return isHit;
	}
	
	public bool IsReleased ()
	{
		return isReleased;
	}
	public bool IsHeld ()
	{
		return isHeld;
	}
	public void SetHeld (bool a)
	{
		isHeld = a;
	}
	
	public Vector2 GetHitPos ()
	{
		return hitPosition;
	}
	public Vector2 GetHoldPos ()
	{
		return holdPosition;
	}
	public Vector2 GetReleasePos ()
	{
		return releasePosition;
	}
	
	IEnumerator HoldHit ()
	{
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		
		hitPosition = Vector2.zero;
		isHit = false;
	}
	IEnumerator HoldRelease ()
	{
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();

		releasePosition = Vector3.zero;
		isReleased = false;
	}
	
	/// <summary>
	/// Lowers the owning touch index by one, for example from 2 to 1, and only while isHit is set.
	/// </summary>
	public void ShiftDown ()
	{
		if (isHit)
		{
			touchOrderID--;
		}
	}
	
	public int GetTouchID ()
	{
		return touchOrderID;
	}
}
