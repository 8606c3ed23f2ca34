/*
 * Predicts where an airborne rider will land. On the first physics step in which motion.IsAir() is
 * true, RunFlight steps a gravity-only path from the current velocity and linecasts between
 * samples until it touches a ridable surface, then stores the point and normal. SetTimeTillImpact
 * then uses that point to estimate the seconds until landing. Both run once per jump and their
 * results stay until the next jump, while the time resets to zero on the ground.
 */
using UnityEngine;

public class flightPath_New : MonoBehaviour 
{
    #region public vars
    public int pathSteps = 0;                   //how many steps as the prediction go forward
    public float timeScaleCheck = 0.0f;         //checks further and further along the projectory
    public float FlightStartYpos = 0.0f;        //how far down do i tart the flight
    /// <summary>
    /// Read from Physics.gravity.y once in Start, so later changes to gravity are not seen.
    /// </summary>
    private float gravity = 0.0f;               //gravity pull
    #endregion

    #region  private vars
    private Vector3 hitNormal = Vector3.zero;   //contact normal
    private Vector3 hitPoint = Vector3.zero;    //contact point
    private float timeTillImpact = 0.0f;        //how long till landing
    private float impactYVel = 0.0f;            //velocity on the y axis
    private Transform myTransfrom = null;       //where im at
    private Rigidbody myRigidBody = null;       //phsyics stuff
    private Motion motion;                      //accessing the motion script
    #endregion

    #region private bools
    private bool enteredAir = false;            //on my first frame of air?
    #endregion

    #region memeber layers

    public LayerMask ridable;                   //layers for line castS
    public bool DrawFlight = true;              //do i draw the flight path?

    #endregion
    #region methods
    void Start () 
    {
        motion = GetComponent<Motion>();
        myRigidBody = rigidbody;
        myTransfrom = transform;
        gravity = Physics.gravity.y;
    }


    void FixedUpdate() 
    {
        if (motion.IsAir())     //if im in the air..
        {
            // Runs once per jump, so the path reflects the take-off velocity and is not updated by
            // later forces.
            if(!enteredAir)     //print the flight path if we have entered the air
            {
                RunFlight();
                // Must follow RunFlight, because it uses the hitPoint that RunFlight has just
                // found.
                SetTimeTillImpact();
                enteredAir = true;
            }
        }
        else
        {
            timeTillImpact = 0.0f;  //reset everything if im not in the air
            enteredAir = false;
        }
    }

    /// <summary>
    /// does all the pedictive pathing for when the player is in the air
    /// draws the prediction
    /// </summary>
    public void RunFlight()
    {
        Vector3 position = myTransfrom.position - new Vector3(0, FlightStartYpos, 0);       //tehe start position
        Vector3 previous = myTransfrom.position - new Vector3(0, FlightStartYpos, 0);       //gets updated to preveouse point
        // The first sample is at timeScaleCheck * fixedDeltaTime seconds and each later one adds
        // timeScaleCheck seconds; with 0.1 and 0.02 the samples fall at 0.002, 0.102, 0.202 and so
        // on, pathSteps + 1 samples in all.
        float time = timeScaleCheck*Time.fixedDeltaTime;                                    //when to check?
        Vector3 vel = myRigidBody.velocity;                                                 //initial velocity.
        for (int i = 0; i <= pathSteps; i++)                                                //for each step...
        {
            // Each sample uses constant velocity in x and z and constant gravity in y, measured
            // from the current position and lowered by FlightStartYpos like the start point.
            position = new Vector3(myTransfrom.position.x + vel.x * time,                   //equations for predictive motion
                                   myTransfrom.position.y + 0.5f * (gravity) * (time * time) + vel.y * time - FlightStartYpos,
                                   myTransfrom.position.z + vel.z * time);
            RaycastHit hit;                                                                 //line cast info
            // The first segment that crosses a ridable layer ends the search; if none does,
            // hitPoint and hitNormal keep their values from an earlier jump.
            if (Physics.Linecast(previous, position, out hit, ridable))                     //line cast..
            {
                hitPoint = hit.point;                                                       //hit data
                hitNormal = hit.normal;
                break;
            }
            if (DrawFlight) 
            { 
                // Segments alternate red and blue, so neighbouring steps show in different colors
                // in the scene view.
                if(i%2 == 0)
                {
                    Debug.DrawLine(previous, position, Color.red);                          //OKAMI!!! DRAW THE FLIGHT!!!
                }
                else
                {
                    Debug.DrawLine(previous, position, Color.blue);                          //OKAMI!!! DRAW THE FLIGHT!!!
                }
            }

            previous = position;                                                            //preveous point
            time += timeScaleCheck;                                                         //scale for next step
        }
    }

    /// <summary>
    /// time ti impact precitiion
    /// </summary>
    private void SetTimeTillImpact()
    {
        // Solves v² = v0² + 2gΔy for the landing vertical speed, takes the downward root, then
        // computes t = (v - v0)/g. Example: v0 = 5 upward, g = -9.81, landing 2 below the start
        // gives 25 + 39.24 = 64.24, so v ≈ -8.01 and t ≈ (-8.01 - 5)/-9.81 ≈ 1.33 seconds.
        impactYVel = myRigidBody.velocity.y * myRigidBody.velocity.y + 2f * gravity * (hitPoint.y - (myTransfrom.position.y - FlightStartYpos));        //veloscity on y axis
        impactYVel = Mathf.Abs(impactYVel);                                                                                                                 //make sure positive
        impactYVel = -Mathf.Sqrt(impactYVel);                                                                                                               //for downward motion
        timeTillImpact = (impactYVel - myRigidBody.velocity.y) / gravity;                                                                                   //how long till we land
    }

    #endregion

    #region get methods

    public Vector3 GetImpactNormal() { return hitNormal; }
    public Vector3 GetImpactPoint() { return hitPoint; }
    public float GetImpactTime() {return timeTillImpact ;}
    #endregion
}
