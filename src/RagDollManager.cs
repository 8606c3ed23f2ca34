/*
 * Switches the rider from an animated, kinematic body to a physics ragdoll when a crash is
 * reported, and at the same moment frees the bike and its front end as separate rigidbodies. Start
 * caches every rigidbody and collider under root and puts them into trigger mode. Bail, reached
 * through the static Instance, turns on the crash colliders and starts a two-frame wait that ends
 * in ActivateRagdoll. ActivateRagdoll runs once per life: it tells every scene object to Kill,
 * turns off IK and animation, hands the player's velocity to the limbs and the bike, then hinges
 * the front end to the bike, and starts enumAutoReset, which restarts the level.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;

public class RagDollManager : MonoBehaviour
{
    #region public vars

    /// <summary>
    /// Set in Start, so other scripts such as the bail trigger can reach the manager only after
    /// this Start has run; a later instance replaces it.
    /// </summary>
    public static RagDollManager Instance;
    public GameObject root = null;
    public Transform bikeTransform = null;
    public Rigidbody playerBody = null;
    public Animation playerAnimations = null;
    /// <summary>
    /// Seconds enumAutoReset waits before asking PauseControl to restart.
    /// </summary>
    public float AutoResetTimer = 3.0f;
    public BoxCollider frameGrinder = null;
    public BoxCollider backSheild = null;
    public BoxCollider frontShield = null;
    public FullBodyBipedIK inverseK = null;

    #endregion

    #region public ints

    public int bodyBodyLayer = 0;  //what happens when body collideds with body
    public int noBodyColLayer = 0; //what happens when nothing collides with the body

    #endregion

    #region private vars

    /// <summary>
    /// colliders and bodies come from the same root search, and the loops in SetCollidersTrigger
    /// and SetCollidersCollidable walk both with one shared index.
    /// </summary>
    private Collider[] colliders = null;
    private Rigidbody[] bodies = null;
    private Rigidbody bikeBody = null;
    private Collider[] biekColliders = null;

    #endregion

    #region private ints

    public int defaultLayer = 0;

    #endregion

    #region private bools

    /// <summary>
    /// Set when Bail starts the coroutine, so a second bail during the two-frame wait cannot start
    /// another one before isDead is set.
    /// </summary>
    private bool ragCourintineStarted = false;              //alow onetime run
    private bool isDead = false;                            //is player dead
    #endregion

    #region frontEnd rag

    public GameObject frontEndRagColliders = null;          //colliders tha belong to the front end
    public GameObject backEndColliders = null;

    private ConfigurableJoint frontEndJoint = null;
    private Rigidbody frontEndBody = null;

    public Transform frontEnd = null;

    #endregion
    #region methods

    void Start()
    {
        Instance = this;
        frontEndRagColliders.SetActive(false);       
        backEndColliders.SetActive(false);
        // Ragdoll parts under root are gathered once here; parts added under root later are never
        // switched by the trigger and collidable loops.
        bodies = root.GetComponentsInChildren<Rigidbody>();             //get all bodies in the root object
        colliders = root.GetComponentsInChildren<Collider>();           //get all colliders in the root
        biekColliders = bikeTransform.gameObject.GetComponentsInChildren<Collider>();   //gets all colliders belonging to the bike
        // Until a crash, limbs are kinematic triggers without gravity, so they follow the
        // animation and do not push the bike or each other.
        SetCollidersTrigger();      //set all colliders to triggers
    }

    /// <summary>
    /// sets body colliders tos istriggers when not in a death state
    /// </summary>
	private void SetCollidersTrigger()
    {

        // The count comes from colliders but bodies is indexed with it too, so root must hold at
        // least as many rigidbodies as colliders, and the j-th body is taken to go with the j-th
        // collider.
        for (int count = colliders.Length, j = 0; j < count; j++)
        {
            colliders[j].isTrigger = true;          //set all colliders to triggers
            bodies[j].isKinematic = true;           //set all bodies (and therefore, colliders) to kinematic
            bodies[j].useGravity = false;           //make sure gravity is off
            bodies[j].gameObject.layer = noBodyColLayer;    //set all colliders to the trigger layer
        }
    }

    /// <summary>
    /// takes the player out of the air
    /// </summary>
    /// 
    private void SetCollidersCollidable()
    {
        for (int count = colliders.Length, j = 0; j < count; j++)
        {
            Rigidbody body = bodies[j];
            colliders[j].isTrigger = false;                         //set colliders to not be triggers
            body.isKinematic = false;                               //make colliders able to interact with scene based on physics
            body.useGravity = true;                                 //turn on gravity for bodies
            // Limbs take the player's current linear and angular velocity so the ragdoll carries
            // on with the crash momentum instead of dropping from rest.
            body.velocity = playerBody.velocity;                    //set velocity to body velocity
            body.angularVelocity = playerBody.angularVelocity;      //set angular velocity to gameObject hosting this script
            body.collisionDetectionMode = CollisionDetectionMode.Continuous; //dont nock any thing thru objects
            body.interpolation = RigidbodyInterpolation.Interpolate; //physics fidelity
            body.gameObject.layer = bodyBodyLayer;                  //now bodies can collide against themselves and everything
        }
    }

    private IEnumerator enumActivateRageDoll()
    {
        // Two end-of-frame waits let the current animation pose land before the limbs are handed
        // to physics, so ActivateRagdoll runs about two frames after Bail.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();   //ensure that all animations are happening
        ActivateRagdoll();                      //run the function
    }

    /// <summary>
    /// set player to attacj the front rag
    /// </summary>
    public void Bail()
    {
        // Crashes in the first half second after the level loads are ignored, and the two flags
        // make the whole bail happen at most once.
        if (Time.timeSinceLevelLoad > 0.5f && !ragCourintineStarted && !isDead)
        {
            frontEndRagColliders.SetActive(true);
            backEndColliders.SetActive(true);
            // The frame and back shields turn solid so the bike collides with the scene once it
            // falls on its own.
            frameGrinder.isTrigger = false;
            backSheild.isTrigger = false;
            StartCoroutine(enumActivateRageDoll()); //call the corontine
            ragCourintineStarted = true;            //ensure it only runs once
        }
    }

    /// <summary>
    /// activate the ragdoll
    /// </summary>
    private void ActivateRagdoll()
    {
        if (!isDead)
        {
            isDead = true;                 //ensurte it only runs once so A
            // Every component with a Kill method, such as Stabillity, is told the rider is dead
            // before any physics changes happen.
            BroadcastAll("Kill", null);     //all things tha have srript components with a 'kill' will tell them they are dead

            // IK weight goes to zero and the animation stops so neither one pulls the limbs
            // against the ragdoll physics.
            inverseK.solver.IKPositionWeight = 0.0f;
            inverseK.fixTransforms = false;
            playerAnimations.enabled = false;   //stop animations
            SetCollidersCollidable();           //set collders to be physics collidable
            // The bike gets its rigidbody before SetFrontEndJoint, because the joint connects to
            // the bike's rigidbody and would have nothing to attach to otherwise.
            SetBikeBody();                      //set bike rigidbody
            SetFrontEndJoint();
            // The player's own rigidbody is frozen last, after its velocity has been copied to the
            // limbs and the bike.
            playerBody.isKinematic = true;      //stop player rigidbody
            StartCoroutine(enumAutoReset());
           
        }
    }

    /// <summary>
    /// append a rigidbodt to the bike and set it to foll physics
    /// </summary>
    private void SetBikeBody()
    {
        // Unparenting lets the bike move apart from the rider instead of being carried by the
        // player's transform.
        bikeTransform.SetParent(null);
        bikeTransform.gameObject.AddComponent<Rigidbody>();
        bikeTransform.rigidbody.interpolation = RigidbodyInterpolation.None;
        bikeTransform.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete; 
        bikeBody = new Rigidbody();
        bikeBody = bikeTransform.gameObject.rigidbody;
        bikeBody.useGravity = true;             //turn on gravity
        bikeBody.isKinematic = false;           //allow physics to interact with rigidbody
        bikeBody.interpolation = RigidbodyInterpolation.Interpolate;   //do physics stuff correctly
        bikeBody.velocity = playerBody.velocity;    //keep velocity
        bikeBody.angularVelocity = playerBody.angularVelocity;//keep angular velocity

        // Bike colliders move to defaultLayer so the loose bike collides with the rest of the
        // scene.
        for (int count = biekColliders.Length, j = 0; j < count; j++) //cycle thru colliders pertaining to the bike
        {
            biekColliders[j].gameObject.layer = defaultLayer;    //set bikes layer to default, ie. collide with evetyhing
        }
    }

    /// <summary>
    /// optimzed SendMessage
    /// </summary>
    /// <param name="fun">Message</param>
    /// <param name="msg">data</param>
    public static void BroadcastAll(string fun, object msg)
    {
        // Only root objects are messaged, because BroadcastMessage already reaches every child;
        // messaging every object would call a child's method once for itself and once more for
        // each ancestor. Receivers without the method are skipped without error.
        GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
        foreach (GameObject go in gos)
        {
            if (go && go.transform.parent == null)
            {
                go.gameObject.BroadcastMessage(fun, msg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Append a configurable joint and rigidbody to the front end, set settings for configurable joint
    /// </summary>
    private void SetFrontEndJoint()
    {
        // The front end gets a rigidbody with a mass of 5, joined to the bike's, so it is
        // simulated as its own piece.
        frontEnd.gameObject.AddComponent<Rigidbody>();
        if (frontEnd.rigidbody)                                 //make sure there is a rigidbody attached
        {
            frontEnd.rigidbody.mass = 5.0f;                     //give it some mass
            frontEnd.rigidbody.useGravity = true;               //allow gravity
            frontEnd.rigidbody.isKinematic = false;             //allow physics interactions
            frontEndBody = frontEnd.rigidbody;
            frontEndBody.interpolation = RigidbodyInterpolation.Interpolate;    //make sure physics stuff works right

            frontEnd.gameObject.AddComponent<ConfigurableJoint>();          //add joint
            frontEndJoint = frontEnd.GetComponent<ConfigurableJoint>();     //get joint
            if (frontEndJoint)                                 //make sure joint exists
            {
                frontEndJoint.connectedBody = bikeTransform.rigidbody;      //the bike is what the front O rag is joined to

                // All linear motion and X and Z rotation are locked, leaving a single hinge about
                // the joint's local Y axis; the front end can swing about that axis but stays
                // fixed to the bike.
                frontEndJoint.xMotion = ConfigurableJointMotion.Locked;     //lock any x linear motion
                frontEndJoint.yMotion = ConfigurableJointMotion.Locked;     //lock any y linier motion
                frontEndJoint.zMotion = ConfigurableJointMotion.Locked;     //lock any z linear motion
                frontEndJoint.angularXMotion = ConfigurableJointMotion.Locked; //lock all angular x motion
                frontEndJoint.angularYMotion = ConfigurableJointMotion.Free; //allow only angular Y motion
                frontEndJoint.angularZMotion = ConfigurableJointMotion.Locked; //lock all angular Z motion

                // The auto-configured anchor puts the connected anchor where the front end sits at
                // the moment the joint is created.
                frontEndJoint.autoConfigureConnectedAnchor = true; //automate all the connection stuff
            }
        }
    }

    /// <summary>
    /// is player dead?
    /// </summary>
    /// <returns>yes/no</returns>
    public bool IsDead()
    {
        return isDead;
    }

    /// <summary>
    /// Adds up frame times until AutoResetTimer seconds have passed, then restarts through
    /// PauseControl; 3 seconds at 60 frames per second is about 180 frames.
    /// </summary>
    private IEnumerator enumAutoReset()
    {
        float timeWaiter = 0.0f;
        while(timeWaiter < AutoResetTimer)
        {
            timeWaiter += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        PauseControl.Instance.Restart();
    }

    #endregion

}
