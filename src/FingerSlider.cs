/*
 * Turns a hit on hitButton followed by a hold on holdButton into a per-frame finger movement. The
 * hit records the start point, each held frame stores the change since the previous frame, and
 * once neither is active the state resets. delta is not cleared there, so DeltaMove keeps
 * returning the last movement.
 */
using UnityEngine;

public class FingerSlider : MonoBehaviour {


    public TouchButtonLogic hitButton;
    public TouchButtonLogic holdButton;

    private Vector2 holdPos;
    private Vector2 lastPos;
    private Vector2 delta;
    
    private bool enterHit;

    private bool isHolding;
    
	void Update () {


        if (hitButton.IsHit())
        {
            // enterHit keeps the start point from being re-read on every frame that IsHit stays
            // true.
            if (!enterHit)
            {
                holdPos = hitButton.GetHitPos();
                lastPos = holdPos;
                enterHit = true;
                isHolding = true;
            }
        }
        else if (isHolding)
        {
                
            if (holdButton.IsHeld())
            {
                holdPos = holdButton.GetHoldPos();
                // Unscaled pixels: last (100,200) and now (112,195) give delta (12,-5).
                delta = holdPos - lastPos;

                lastPos = holdPos;
            }
            else
            {
                isHolding = false;
            }

        }
        else
        {

            lastPos = Vector2.zero;
            holdPos = Vector2.zero;
            isHolding = false;
            enterHit = false;
        }
        
	}

    public bool IsSliding()
    {
        return isHolding;
    }
    public Vector3 DeltaMove()
    {
        return new Vector3( delta.x,delta.y,0);
    }


}
