/*
 * Drives one wheel assembly made of one or more child WheelColliders and a visual wheel transform.
 * Each frame Update picks the first grounded collider as the current one, and the getters and
 * zeroSteerAngle read or change that collider. In the air it brakes the colliders with
 * wheelHubFriction and keeps the visual wheel spinning. On the ground it raycasts down for the
 * ground normal and checks whether the surface is on the rail layer, and it flags a landing hit
 * for a few frames. Other scripts set torque, brakes, steering and friction through the public
 * setters, which reach every child collider.
 */
using UnityEngine;
using System.Collections;

public class Wheel : MonoBehaviour 
{
    #region public vars

    public LayerMask environment;               //raycast layer
    public Rigidbody playerBody = null;         //body of the player
    public GameObject wheel = null;             //wheel object for rotation

    #endregion

    #region private vars
    private WheelCollider currentWheelCollider = null;  //current wheel collider
    /// <summary>
    /// Layer number compared with the layer of the object the downward ray hits, to decide rail
    /// riding.
    /// </summary>
    public int GrindableLayerNum = 0;                   //rail layer   

    /// <summary>
    /// Friction curve values captured from the first child collider in Start; resetFriction writes
    /// these same values onto every child collider.
    /// </summary>
    private float forwardExSlip = 0.0f;
    private float forwardExValue = 0.0f;
    private float forwardAssSlip = 0.0f;
    private float forwardAssValue = 0.0f;
    private float sidewaysExSlip = 0.0f;
    private float sidewaysExValue = 0.0f;
    private float sidewaysAssSlip = 0.0f;
    private float sidewaysAssValue = 0.0f;
    /// <summary>
    /// Degrees the visual wheel turns this frame.
    /// </summary>
    private float rotateSpeed = 0.0f;                       //how much to rotate the wheel in the air
    private WheelCollider[] colliders = null;               //all colliders inachild
    #endregion

    #region private ints

    /// <summary>
    /// Overwritten in Start with the number of child colliders, so a value set in the inspector has
    /// no effect once Start has run.
    /// </summary>
    public int colliderSetSize = 0;                     //how many colliders in 
    /// <summary>
    /// Brake torque applied to all colliders on every frame the wheel is airborne.
    /// </summary>
    public float wheelHubFriction = 0.0f;               //wheel to ground

    #endregion

    #region private bools

    private bool isGrounded = true;                     //on the ground?
    private Vector3 contactNormal;                      //gound normal
    private Transform myTransfrom = null;               //local transfrom
    private WheelHit hitinfo = new WheelHit();          //for sideways friction
    private bool wheelHit = false;


    /// <summary>
    /// Set on every airborne frame and cleared on the first grounded frame, so a landing is
    /// detected only after at least one frame in the air. Because it starts false, the first
    /// grounding after load raises no hit.
    /// </summary>
    private bool enterGround = false;                   //first time in ground?
    private bool hit = false;                           //did wheel hit something?

    private bool wheelRide = false;                     //is the wheel riding the high wire layer
    #endregion

    #region public bools

    /// <summary>
    /// When false, the visual wheel is never rotated and wheel may be left unset.
    /// </summary>
    public bool HasRotatingTransform = true;            //do i have a rotaion transform?
    #endregion

    #region methods

    void Start() 
    {
        myTransfrom = transform;
        contactNormal = Vector3.up;
        colliders = transform.GetComponentsInChildren<WheelCollider>(); //all children wheel colliders
        colliderSetSize = colliders.Length;
        // Start reads friction from this first collider, so all child colliders are expected to
        // share one friction setup.
        currentWheelCollider = transform.GetComponentInChildren<WheelCollider>();   //get current collider

        forwardAssSlip = currentWheelCollider.forwardFriction.asymptoteSlip;
        forwardAssValue = currentWheelCollider.forwardFriction.asymptoteValue;
        forwardExSlip = currentWheelCollider.forwardFriction.extremumSlip;
        forwardExValue = currentWheelCollider.forwardFriction.extremumValue;


        sidewaysAssSlip = currentWheelCollider.sidewaysFriction.asymptoteSlip;
        sidewaysAssValue = currentWheelCollider.sidewaysFriction.asymptoteValue;
        sidewaysExSlip = currentWheelCollider.sidewaysFriction.extremumSlip;
        sidewaysExValue = currentWheelCollider.sidewaysFriction.extremumValue;
        rotateSpeed = 0.0f;
    }

    void FixedUpdate()
    {

    }

    /// <summary>
    /// update everything
    /// </summary>
    void Update() 
    {
        isGrounded = false;
        // The first grounded collider in child order wins; if none is grounded,
        // currentWheelCollider stays the last one chosen and the getters keep reading it.
        for (int i = 0; i < colliderSetSize; i++)
        {
            if (colliders[i].isGrounded)
            {
                currentWheelCollider = colliders[i];
                isGrounded = true;
                break;
            }
        }



        if (!grounded())            //is in the air
        {
            contactNormal = Vector3.up;         //no contacrt normal so set to up 
            // The brake torque set here stays until brake or resetBrake is called again, so other
            // code must release it after landing.
            brake(wheelHubFriction);            //stop movement

            if (HasRotatingTransform)
            {
                // In the air the collider's rpm is used unchanged, so the visual wheel keeps
                // spinning at the speed it had.
                rotateSpeed = rotateGround();       //get what the wheel sholud be doing
                rotateAir(rotateSpeed);             //rotate the wheel
            }

            enterGround = true;                 //this is the first frame in the ground on reentry
            wheelRide = false;

        }
        else
        {
            if (enterGround)        //if  this is the first frame of entering ground state...
            {
                // hit goes true on the first grounded frame and enumHitHold clears it a few frames
                // later, giving gethit a short landing window.
                hit = true;
                enterGround = false;                //set everything as false
                StartCoroutine(enumHitHold());
            }

            RaycastHit groundHit;               //raycast hit info           

            if (Physics.Raycast(myTransfrom.position, Vector3.down, out groundHit, Mathf.Infinity, environment))      //raycast to the ground
            {
                contactNormal = groundHit.normal;                                               //set contact normal for the riger
                // Rail riding is true only when the object below the wheel is on
                // GrindableLayerNum; a miss clears it.
                wheelRide = groundHit.collider.gameObject.layer == GrindableLayerNum;           //if wheel is on the grind rail
            }
            else
            {
                contactNormal = Vector3.up;                                                     //something bad happend :(
                wheelRide = false;                                                              //so the wheel is not grinding
            }


            if (HasRotatingTransform)
            {
                rotateSpeed = rotateGround();                       //rotate baseed on rpms
                wheel.transform.Rotate(rotateSpeed, 0.0f, 0.0f);    //actually do the ratating
                rotateGround();
            }
        }
    }

    /// <summary>
    /// hold a wheel hit colision for 4 frames
    /// </summary>
    /// <returns></returns>
    private IEnumerator enumHitHold()
    {            
        // Four end-of-frame waits keep hit true for about four rendered frames, whatever the frame
        // rate.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        hit = false;
    }

    /// <summary>
    /// is the wheel on the grind rail?
    /// </summary>
    /// <returns>yes/no</returns>
    public bool IsTireRide()
    {
        return wheelRide;
    }

    /// <summary>
    /// gets the linear speed from rpm
    /// </summary>
    /// <returns></returns>
    public float GetLinearSpeed()
    {
        // Example: 600 rpm gives 0.254 * 600 * 0.10472 ≈ 15.96.
        return 0.254f * GetRPM() * 0.10472f;
    }

    /// <summary>
    /// math helper for wheel rotation
    /// </summary>
    /// <returns></returns>
    private float rotateGround()
    {
        // Turns rpm into degrees for this frame: 120 rpm is 2 turns a second, or 720 degrees a
        // second, so at 0.02 seconds a frame the wheel turns 14.4 degrees. Negative rpm turns it
        // backward.
        return((currentWheelCollider.rpm/60)*360*Time.deltaTime);
    }

    /// <summary>
    /// set wheel rotation
    /// </summary>
    /// <param name="speed"></param>
    private void rotateAir(float speed)
    {
        wheel.transform.Rotate(speed, 0.0f, 0.0f);
    }

    /// <summary>
    /// was a hit?
    /// </summary>
    /// <returns></returns>
    public bool gethit()
    {
        return hit;
    }

    /// <summary>
    /// is wheel grounded
    /// </summary>
    /// <returns>yes/no</returns>
    public bool grounded()
    {
        return isGrounded;
    }

    /// <summary>
    /// give ton of friciton to wheels
    /// </summary>
    /// <param name="exSlip">extremum slip</param>
    /// <param name="exValue"></param>
    public void setFriction(float exSlip, int exValue)
    {
        // Sideways grip takes the given extremum values. Forward grip takes the extremum plus 0.1,
        // with asymptote and stiffness at zero, so exSlip 1 and exValue 5 give forward values of
        // 1.1 and 5.1. Each curve is read, changed and written back because WheelFrictionCurve is
        // a struct.
        foreach (WheelCollider collider in transform.GetComponentsInChildren<WheelCollider>())
        {
            WheelFrictionCurve tempCurve = collider.sidewaysFriction;
            tempCurve.extremumSlip = exSlip;
            tempCurve.extremumValue = exValue;

            collider.sidewaysFriction = tempCurve;

            WheelFrictionCurve temp = collider.forwardFriction;
            temp.extremumSlip = exSlip + 0.1f;
            temp.extremumValue = exValue + 0.1f;
            temp.asymptoteSlip = 0.0f;
            temp.asymptoteValue = 0.0f;
            temp.stiffness = 0.0f;

            collider.forwardFriction = temp;
        }
    }

    /// <summary>
    /// cannto turn when in air
    /// </summary>
    public void zeroSteerAngle()
    {
      
        // Only the current collider is straightened; other child colliders keep their angle.
        currentWheelCollider.steerAngle = 0.0f;        
    }

    /// <summary>
    /// do tertain steer when on grants
    /// </summary>
    /// <param name="steerAngle"></param>
    public void setSteerAngle(float steerAngle)
    {
        // Airborne colliders are straightened and grounded ones take steerAngle, so a wheel with
        // several colliders can have mixed angles for a frame.
        foreach (WheelCollider collider in transform.GetComponentsInChildren<WheelCollider>())      //ech collider
        {
            if (collider.isGrounded)                        //if on ground
            {
                collider.steerAngle = steerAngle;           //ste angle
            }
            else
            {
                collider.steerAngle = 0.0f;                 //otherwise noo steering allowed
            }
        }
    }

    /// <summary>
    /// reset friction for when you land
    /// </summary>
    public void resetFriction()
    {
        // Restores the values captured in Start, with stiffness 1, on every child collider,
        // undoing setFriction or zeroFriction.
        foreach (WheelCollider collider in transform.GetComponentsInChildren<WheelCollider>())
        {
            WheelFrictionCurve tempSideWay = collider.sidewaysFriction;
            tempSideWay.extremumValue = sidewaysExValue;                            //rest everything
            tempSideWay.extremumSlip = sidewaysExSlip;
            tempSideWay.asymptoteSlip = sidewaysAssSlip;
            tempSideWay.asymptoteValue = sidewaysAssValue;
            tempSideWay.stiffness = 1.0f;

            collider.sidewaysFriction = tempSideWay;

            WheelFrictionCurve temp = collider.forwardFriction;
            temp.extremumSlip = forwardExSlip;
            temp.extremumValue = forwardExValue;
            temp.asymptoteSlip = forwardAssSlip;
            temp.asymptoteValue = forwardAssValue;
            temp.stiffness = 1.0f;

            collider.forwardFriction = temp;
        }
    }

    /// <summary>
    /// remove all friction from the wheels
    /// </summary>
    public void zeroFriction()
    {
        // Every curve value and stiffness goes to zero on both axes, so the wheel has no grip
        // until resetFriction or setFriction runs.
        foreach (WheelCollider collider in transform.GetComponentsInChildren<WheelCollider>())
        {
            WheelFrictionCurve tempSideWay = collider.sidewaysFriction;
            tempSideWay.extremumValue = 0.0f;
            tempSideWay.extremumSlip = 0.0f;
            tempSideWay.asymptoteSlip = 0.0f;
            tempSideWay.asymptoteValue = 0.0f;
            tempSideWay.stiffness = 0.0f;

            collider.sidewaysFriction = tempSideWay;

            WheelFrictionCurve temp = collider.forwardFriction;
            temp.extremumSlip = 0.0f;
            temp.extremumValue = 0.0f;
            temp.asymptoteSlip = 0.0f;
            temp.asymptoteValue = 0.0f;
            temp.stiffness = 0.0f;

            collider.forwardFriction = temp;
        }
    }

    /// <summary>
    /// slap the breaks
    /// </summary>
    /// <param name="brakeTorque">how to slap the breaks</param>
    public void brake(float brakeTorque)
    {
        // Each setter looks up the child colliders again on every call, so colliders added after
        // Start are reached here even though Update only scans the list taken in Start.
        foreach (WheelCollider collider in transform.GetComponentsInChildren<WheelCollider>())  //set braketorque for all colliders
        {
            collider.brakeTorque = brakeTorque;
        }
    }

    /// <summary>
    /// let go of breaks
    /// </summary>
    public void resetBrake()
    {
        foreach (WheelCollider collider in transform.GetComponentsInChildren<WheelCollider>())  //reset all brake torques, ie. set to zero
        {
            collider.brakeTorque = 0.0f;
        }
    }

    /// <summary>
    /// started rolling down the street
    /// </summary>
    /// <param name="torqueValue">how hard to roll</param>
    public void addTorque(int torqueValue)
    {
        // The int is stored as the float motorTorque on every child collider.
        foreach (WheelCollider collider in transform.GetComponentsInChildren<WheelCollider>())      //apply torque tos al wheels
        {
            collider.motorTorque = torqueValue;
        }
    }

    /// <summary>
    /// stop rolling
    /// </summary>
    public void removeTorque()
    {
        foreach (WheelCollider collider in transform.GetComponentsInChildren<WheelCollider>())      //zero out toqrue
        {
            collider.motorTorque = 0.0f;
        }
    }

    #endregion

    #region get methods

    /// <summary>
    /// These read currentWheelCollider, so on a wheel with several colliders they report whichever
    /// one was grounded last.
    /// </summary>
    public float getSteerAngel() { return currentWheelCollider.steerAngle; }
    public float getTorque() { return currentWheelCollider.motorTorque; }
    public float getBrakeTorque() { return currentWheelCollider.brakeTorque; }
    public float GetRPM() { return currentWheelCollider.rpm; }
    public Vector3 GetGroundNormal() { return contactNormal; }

    #endregion
}
