/*
 * Drag handler like the colour slider but without clamping or percent. A hit on hitButton starts
 * the drag, and each held frame moves sliderTrans along sliderDir by the finger movement times
 * slideSpeed and Time.deltaTime. IsSliding and DeltaMove report the drag, and delta keeps its last
 * scaled value after release.
 */
using UnityEngine;

public class filgerSlideX : MonoBehaviour
{


    public TouchButtonLogic hitButton;
    public TouchButtonLogic holdButton;

    public Vector2 minPos;
    public Vector2 maxPos;

    public Transform sliderTrans;

    public float slideSpeed;


    public Vector2 sliderDir;

    public Vector2 currentPos;
    private bool enterHit;
    private Vector2 holdPos;
    private Vector2 lastPos;
    private Vector2 delta;

    private bool isHolding;

    void Update()
    {
        if (hitButton.IsHit())
        {
            if (!enterHit)
            {
                // enterHit stops the start point from being re-read while IsHit stays true.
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
                delta = holdPos - lastPos;
                // A 20 px move with slideSpeed 2 and deltaTime 0.016 gives 0.64 local units.
                delta *= slideSpeed * Time.deltaTime;

                sliderTrans.localPosition +=  new Vector3(delta.x * sliderDir.x, delta.y* sliderDir.y, 0);

                lastPos = holdPos;
            }
            else
            {
                isHolding = false;
            }

        }
        else
        {
            isHolding = false;
            lastPos = Vector2.zero;
            holdPos = Vector2.zero;
            enterHit = false;
        }


    }

    public bool IsSliding()
    {
        return isHolding;
    }
    public Vector3 DeltaMove()
    {
        return new Vector3(delta.x, delta.y, 0);
    }
}
