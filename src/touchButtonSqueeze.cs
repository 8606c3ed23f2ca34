/*
 * Measures a two-finger pinch inside this object's GUITexture. Each frame with exactly two touches
 * both inside the rect, it stores the vector from the second finger to the first. deltaMove is
 * that vector's change since the previous frame, and GetDir tells whether the fingers moved
 * together or apart. Any touch count other than two resets the frame counter.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class touchButtonSqueeze : MonoBehaviour
{
    private GUITexture thisTexture;
    Rect screenRect;
    
    private Vector3 deltaMove;
    private Vector3 lastSeparation;
    private Vector3 separation;
    private Vector3 holdPosition1;
    private Vector3 holdPosition2;
    private Vector3 hitPos1;
    private Vector3 hitPos2;
    private bool hasEntered;

    private int currentFramCount;
    private int frameEnterCount=3;
    private void Start()
    {

        thisTexture = GetComponent<GUITexture>();
        // Captured once, so the rect does not follow later moves or resizes of the texture.
        screenRect = thisTexture.GetScreenRect();

    }
    private void Update()
    {
        // Count the input touches
        int fingers;
        fingers = Input.touches.Length;

        // If there're two touches
        if (fingers == 2)
        {

            Touch finger1 = Input.GetTouch(0);
            Touch finger2 = Input.GetTouch(1);
            Vector2 touchPos1 = finger1.position;
            Vector2 touchPos2 = finger2.position;
            if (
                screenRect.Contains(touchPos1) &&
                screenRect.Contains(touchPos2))
            {
                // Began zeroes the deltas but does not set holdPosition1, so the separation uses
                // the old hold point until this finger reports Stationary or Moved.
                if (finger1.phase == TouchPhase.Began)
                {
                    lastSeparation = Vector3.zero;
                    separation = Vector3.zero;
                    deltaMove = Vector3.zero;
                    hitPos1 = touchPos1;
                }
                else if (finger1.phase == TouchPhase.Stationary)
                {
                    holdPosition1 = touchPos1;
                }
                else if (finger1.phase == TouchPhase.Moved)
                {
                    holdPosition1 = touchPos1;
                }

                if (finger2.phase == TouchPhase.Began)
                {
                    lastSeparation = Vector3.zero;
                    separation = Vector3.zero;
                    deltaMove = Vector3.zero;
                    hitPos2 = touchPos2;
                }
                else if (finger2.phase == TouchPhase.Stationary)
                {
                    holdPosition2 = touchPos2;
                }
                else if (finger2.phase == TouchPhase.Moved)
                {
                    holdPosition2 = touchPos2;
                }

                lastSeparation = separation;
                separation = holdPosition1 - holdPosition2;

                // The first frameEnterCount frames give zero: with counts 0, 1 and 2 there is no
                // delta, and from the fourth frame it is the change, e.g. separation (200,0) then
                // (180,0) gives (-20,0).
                deltaMove = (currentFramCount >= frameEnterCount ? separation - lastSeparation : Vector3.zero);


                currentFramCount++;
            }

        }
        else
        {
            // Only a touch count other than two resets the counter; two fingers outside the rect
            // leave it unchanged.
            currentFramCount = 0;
        }
    }
    public float GetDir()
    {
        // Returns 1 when the separation shrank since the previous frame: squared lengths 40000
        // then 32400 give 1; equal or growing gives -1.
        if (lastSeparation.sqrMagnitude - separation.sqrMagnitude > 0)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    public Vector3 GetDelta()
    {
        return deltaMove;
    }
}
