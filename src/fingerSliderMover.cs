/*
 * Lets a finger drag a GUITexture around the screen. Each Update reads the hold state from the
 * TouchButtonLogic on the same object and turns a state change into an eEnter event that lasts one
 * frame. It then moves the texture's pixel inset by how far the finger has travelled since the
 * press began, added to where the previous drag left it.
 */
using UnityEngine;


/// <summary>
/// Enables to to slider a GUI texture around the screen with a finger
/// </summary>

[RequireComponent(typeof(GUITexture))]
[RequireComponent(typeof(TouchButtonLogic))]

public class fingerSliderMover : MonoBehaviour {

    TouchButtonLogic buttonLog; //Button referemce

    GUITexture textureMover; //Texture reference
    Vector2 initTouchPos; //Starting touch position
    /// <summary>
    /// Refreshed on every frame the button is not held, so a new drag continues from where the last
    /// one ended instead of jumping back.
    /// </summary>
    Vector2 lastPos = Vector2.zero; //Last texture position

    bool isHeld; //Is button pressed


    public enum eState { eDown, eUp }
    eState currentState;
    eState lastState;

    public enum eEvent { eEnter, eIdle, eExit }
    eEvent currentEvent;
    eEvent lastEvent;

	void Start () {

        currentState = fingerSliderMover.eState.eUp; //Set state

        textureMover = gameObject.GetComponent<GUITexture>(); //Get reference
        buttonLog = gameObject.GetComponent<TouchButtonLogic>(); //Get reference
	}
	
	// Update is called once per frame
	void Update () {

        UpdateState();

        if (buttonLog.IsHeld()) //If button is being pressed
        {
            currentState = eState.eDown;

                Vector2 touchPos = buttonLog.GetHoldPos(); //Get current touch position

                if (currentEvent == eEvent.eEnter || lastState != currentState) //If first framre of button press
                {
                    print("stick hit");
                    initTouchPos = touchPos; //Store touch position
                }

                Vector2 sliderNewPos = touchPos - initTouchPos; //New position

                //Set texture's new position
                textureMover.pixelInset = new Rect(touchPos.x - initTouchPos.x + lastPos.x,
                                                   touchPos.y - initTouchPos.y + lastPos.y, 0,0);

                buttonLog.SetHeld(true); //Set button press state
            
        }
        else
        {
            //Store the stick's location
            lastPos = new Vector2(textureMover.pixelInset.x, textureMover.pixelInset.y);

            currentState = eState.eUp;
        }

        currentEvent = eEvent.eIdle; //Reset event
    }

    void UpdateState()
    {
        if (lastState != currentState)
        {
            lastState = currentState;
            currentEvent = eEvent.eEnter;
        }

    }
   
}
