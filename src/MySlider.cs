/*
 * Drag slider that reads a colour. A hit on hitButton starts a drag, and each held frame moves
 * sliderTrans by the finger delta, scaled by slideSpeed and frame time, along sliderDir.
 * CheckBoundarys then clamps it between minPos and maxPos. The clamped position becomes percent,
 * and unless hidden, the pixel of this object's GUITexture texture at that fraction tints
 * sliderGUI. SetSlidersActive turns off only the touch part; clamping and sampling still run every
 * frame, so positions set by SetPercentage are clamped and coloured too.
 */
using UnityEngine;

public class MySlider : MonoBehaviour
{

    public TouchButtonLogic hitButton;
    public TouchButtonLogic holdButton;

    public Vector2 minPos;
    public Vector2 maxPos;

    public GUITexture sliderGUI;
    public GUITexture barGUI;

    public Transform sliderTrans;

    public float slideSpeed;
    public bool isHorizontal = true;

    public Vector2 sliderDir;

    public Vector2 currentPos;

    public Texture2D sliderTexture;
    private bool enterHit;
    private Vector2 holdPos;
    private Vector2 lastPos;

    private Color selectedColor;
    private bool isActive = true;

    private bool isHolding;// defines when sliding

    private bool isSliding;

    private float percent;
    private Vector2 delta;
    private bool isHiden;

    void Start()
    {
        // GetPixel later reads this texture, so it must be readable from script.
        sliderTexture = (Texture2D)GetComponent<GUITexture>().texture;
    }
    void Update()
    {

        if (isActive)
        {
            if (hitButton.IsHit())
            {
                if (!enterHit)
                {
                    holdPos = hitButton.GetHitPos();
                    lastPos = holdPos;
                    enterHit = true;
                    isHolding = true;
                    // Returning here skips clamping and colour sampling on the frame the drag
                    // starts.
                    return;
                }
            }
            else if (isHolding)
            {

                if (holdButton.IsHeld())
                {
                    holdPos = holdButton.GetHoldPos();
                    delta = holdPos - lastPos;
                    // A 10 px finger move with slideSpeed 3 and deltaTime 0.02 gives 0.6 local
                    // units; sliderDir (1,0) keeps only the x part.
                    delta *= slideSpeed * Time.deltaTime;

                    sliderTrans.localPosition += new Vector3(delta.x * sliderDir.x, delta.y  * sliderDir.y,0);

                    lastPos = holdPos;
                }
                else
                {
                    isHolding = false;
                    isSliding = false;
                }

            }
            else
            {
                isHolding = false;
                lastPos = Vector2.zero;
                holdPos = Vector2.zero;
                enterHit = false;
                delta = Vector2.zero;
            }
        }
        CheckBoundarys();
        if (!isHiden)
        {
            if (isHorizontal)
            {
                // With minPos.x -2, maxPos.x 2 and x at 1, percent is 0.75; min and max must
                // differ on the axis in use.
                percent = (sliderTrans.localPosition.x - minPos.x) / (maxPos.x - minPos.x);
                GetPixelColorAtPointX();

            }
            else
            {
                percent = (sliderTrans.localPosition.y - minPos.y) / (maxPos.y - minPos.y);
                GetPixelColorAtPointY();
            }

        }
    }
    void CheckBoundarys()
    {
        // defines whether the user is  actaully  using the slider or scrolling . this can be used by other scripts to make sure when user holds the slideer , nothing very differnt happens
        float deltaPer =( delta.y/(delta.x+0.0001f));
        // deltaPer is the slope of the last delta, and the 0.0001 keeps a zero delta.x from
        // dividing by zero. A horizontal slider counts as sliding when the slope's size is under
        // 0.7, e.g. delta (10,3) gives 0.3, during a hold. A vertical one counts when it is over
        // 0.9, e.g. (1,5) gives about 5. Only the end of a hold in Update clears isSliding.
        if (isHorizontal)
        {
            if (isHolding && Mathf.Abs(deltaPer) < 0.7f)
            {
                isSliding = true;
            }


            if (sliderTrans.localPosition.x > maxPos.x)
            {
                sliderTrans.localPosition = new Vector3(maxPos.x, sliderTrans.localPosition.y, sliderTrans.localPosition.z);
            }
            else if (sliderTrans.localPosition.x < minPos.x)
            {
                sliderTrans.localPosition = new Vector3(minPos.x, sliderTrans.localPosition.y, sliderTrans.localPosition.z);
            }
        }
        else
        {
            if (Mathf.Abs(deltaPer) > 0.9f)
            {
                isSliding = true;
            }
            if (sliderTrans.localPosition.y > maxPos.y)
            {
                sliderTrans.localPosition = new Vector3(sliderTrans.localPosition.x, maxPos.y, sliderTrans.localPosition.z);
            }
            else if (sliderTrans.localPosition.y < minPos.y)
            {
                sliderTrans.localPosition = new Vector3(sliderTrans.localPosition.x, minPos.y, sliderTrans.localPosition.z);
            }
        }
    }
    void GetPixelColorAtPointX()
    {
        // this shouldnt happen so often as to cause the game to stutter - but if so , we need another better way (no access to the byte data from the texture is a bit of a pain - but saves constant reading and converting every frame)
        percent = Mathf.Clamp(percent, 0.01f, 0.99f);
        Color c = sliderTexture.GetPixel((int)(percent * sliderTexture.width), sliderTexture.height / 2);
        selectedColor = c;
        sliderGUI.color = c;


    }
    void GetPixelColorAtPointY()
    {
        // this shouldnt happen so often as to cause the game to stutter - but if so , we need another better way (no access to the byte data from the texture is a bit of a pain - but saves constant reading and converting every frame)
        percent = Mathf.Clamp(percent, 0.01f, 0.96f);
        Color c = sliderTexture.GetPixel(sliderTexture.width / 2, (int)(percent * sliderTexture.height));
        selectedColor = c;
        sliderGUI.color = c;


    }


    public float GetPercent()
    {
        return percent;
    }
    public Color GetColor()
    {
        // Returns the tint, including any alpha set by HideViaAplha.
        return sliderGUI.color;
    }

    public bool IsSliding()
    {
        return isSliding;
    }
    /// <summary>
    /// No clamp here: 1.5 with min -2 and max 2 puts x at 4, and the next Update's CheckBoundarys
    /// pulls it back to 2.
    /// </summary>
    public void SetPercentage(float perc)
    {
        percent = perc;
        if (isHorizontal)
        {
            sliderTrans.localPosition = new Vector3(minPos.x + (maxPos.x - minPos.x) * percent, sliderTrans.localPosition.y, sliderTrans.localPosition.z);
        }
        else
        {
            sliderTrans.localPosition = new Vector3(sliderTrans.localPosition.x, minPos.y + (maxPos.y - minPos.y) * percent, sliderTrans.localPosition.z);
        }
        
            
    }
    public void SetSlidersActive(bool active)
    {
        isActive = active;
    }
    public void HideViaAplha()
    {
        // isHiden stops the per-frame sampling, which would otherwise replace the zero alpha with
        // the pixel's colour.
        isHiden = true;
        Color col = sliderGUI.color;
        col.a = 0;
        sliderGUI.color = col;
        col = barGUI.color;
        col.a = 0;
        barGUI.color = col;
    }
    public void UnHideViaAplha()
    {
        // Alpha 1 lasts only until the next Update samples a pixel and replaces the whole colour,
        // alpha included.
        isHiden = false;

        Color col = sliderGUI.color;
        col.a = 1;
        sliderGUI.color = col;
        col = barGUI.color;
        col.a = 1;
        barGUI.color = col;
    }
}
