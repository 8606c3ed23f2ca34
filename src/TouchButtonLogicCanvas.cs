/*
 * Turns touches inside screenHitRect into three states that other scripts poll from their own
 * Update: a short hit pulse, a held flag and a short release pulse, each with its screen position.
 * Update walks every touch each frame. A Began touch raises isHit and starts HoldHit, and an Ended
 * or Canceled touch raises isReleased and starts HoldRelease. Those coroutines lower the pulses a
 * few frames later. Every touch writes isHeld in turn, so the last touch processed in a frame
 * decides it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

// a very basic way to trigger switch or hold state
public class TouchButtonLogicCanvas : MonoBehaviour {

    public RawImage hitFeild;


    private Vector2 minHitBox;// minimum size for a button
    private Vector2 thisTexture;


    private bool isHit;
    private bool isReleased;
    private bool isHeld;// defines if the button is physically held
    public bool NeedsHandsOffOnEnable;

    private Vector2 holdPosition;
    private Vector2 hitPosition;
    private Vector2 releasePosition;

    private Vector2 originalPos;
    
    /// <summary>
    /// Compared with Touch.position, so it is in screen pixels with the origin at bottom-left;
    /// nothing in this class assigns it.
    /// </summary>
    public Rect screenHitRect;
    
    private void Start()
    {
        holdPosition = Vector2.zero;
        hitPosition = Vector2.zero;
        releasePosition = Vector2.zero;
        isHit = false;
        isReleased = false;
        isHeld = false;
    }
    private void OnEnable()
    {
        if (NeedsHandsOffOnEnable)
            StartCoroutine(enumWaitForHandsFree());
    }
    /// <summary>
    /// While any finger is down, this resumes after Update each frame and forces isHeld and
    /// isReleased back to false, so a touch already on screen at enable time cannot leave them set.
    /// </summary>
    IEnumerator enumWaitForHandsFree()
    {
        isHeld = false;
        isReleased = false;
        while (Input.touches.Length > 0)
        {
            isHeld = false;
            isReleased = false;
            print("HOLDING");
            yield return null;
        }

    }
    /// <summary>
    /// Clears all three flags so the object does not come back reporting a stale pulse or hold.
    /// </summary>
    void OnDisable()
    {
        isHit = false;
        isReleased = false;
        isHeld = false;
    }
    private void Update()
    {

        if (Input.touches.Length > 0)
        {
            int touchCount = Input.touchCount;
            for (var i = 0; i < touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Vector2 touchPos = touch.position;

                // A touch outside the rect clears isHeld. If one finger holds inside and a
                // later-indexed finger rests outside, IsHeld reads false that frame.
                if (screenHitRect.Contains(touchPos))
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        // The guard stops a second Began during the pulse from moving hitPosition
                        // or starting another HoldHit.
                        if (!isHit)
                        {
                            holdPosition = Vector2.zero;
                            isHit = true;
                            hitPosition = touchPos;
                            StartCoroutine(HoldHit());
                        }
                        isHeld = true;
                    }
                    else if (touch.phase == TouchPhase.Stationary)
                    {
                        // Stationary and Moved only track the position; isHeld keeps the true set
                        // at Began unless another branch clears it.
                        holdPosition = touchPos;

                    }
                    else if (touch.phase == TouchPhase.Moved)
                    {
                        holdPosition = touchPos;
                    }
                    else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {

                        // originalPos is never assigned in this class, so the hold position
                        // returns to Vector2.zero.
                        holdPosition = originalPos;
                        if (!isReleased)
                        {
                            isReleased = true;
                            releasePosition = touchPos;
                            StartCoroutine(HoldRelease());
                        }
                        isHeld = false;
                    }
                    else
                    {
                        isHeld = false;
                    }

                }
                else
                {
                    isHeld = false;
                }
            }
        }
        else
        {
            isHeld = false;
        }
    }
    public bool IsHit()
    {
        return isHit;
    }
    public bool IsReleased()
    {
        return isReleased;
    }
    public bool IsHeld()
    {
        return isHeld;
    }
    /// <summary>
    /// The override lasts only until the next Update writes isHeld again.
    /// </summary>
    public void SetHeld(bool a)
    {
        isHeld = a;
    }

    public Vector2 GetHitPos()
    {
        return hitPosition;
    }
    public Vector2 GetHoldPos()
    {
        return holdPosition;
    }
    public Vector2 GetReleasePos()
    {
        return releasePosition;
    }
    /// <summary>
    /// When started during Update in frame N, the first wait ends at the close of frame N and the
    /// second at the close of frame N+1, so IsHit also reads true for Updates in frame N+1.
    /// </summary>
    IEnumerator HoldHit()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        hitPosition = Vector2.zero;
        isHit = false;
    }
    /// <summary>
    /// Five end-of-frame waits keep isReleased true through frame N+4 when started in frame N, a
    /// longer window than the hit pulse.
    /// </summary>
    IEnumerator HoldRelease()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        releasePosition = Vector2.zero;
        isReleased = false;
    }




}
