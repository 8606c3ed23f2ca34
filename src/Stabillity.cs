/*
 * Applies a pitch-only restoring torque that turns the rigidbody's predicted up direction toward a
 * given axis; Kill and Reset receive messages such as the Kill broadcast from RagDollManager.
 */
using UnityEngine;

public class Stabillity : MonoBehaviour 
{

    #region private vars

    private Transform myTransfrom = null;
    private Rigidbody myRigidBody = null;
    private bool isDead = false;

    #endregion

    #region public floats

    public float stabilityAir = 0.0f;
    public float speedAir = 0.0f;
    #endregion

    #region methods

    void Start() 
    {
        myRigidBody = rigidbody;
        myTransfrom = transform;
    }

    void FixedUpdate()
    {
    }

    public void Stabalize(float stab, float speed, Vector3 axis)
    {
        Vector3 curAxis = myTransfrom.up;
        // Predicts where up will point after the current spin and then pushes it toward axis. The
        // spin angle grows with stab and shrinks with speed, so speed must be nonzero. The torque
        // is kept only about the local right axis and scales with speed squared.
        float curAngle = myRigidBody.angularVelocity.magnitude * Mathf.Rad2Deg * stab / speed;
        Quaternion quant = Quaternion.AngleAxis(curAngle, myRigidBody.angularVelocity);

        Vector3 dirAxis = quant * curAxis;
        Vector3 torqueDir = Vector3.Cross(dirAxis, axis);

        torqueDir = Vector3.Project(torqueDir, myTransfrom.right);

        myRigidBody.AddTorque(torqueDir * speed * speed);

    }


    private void Kill()
    {
        isDead = true;
    }

    private void Reset()
    {
        isDead = false;
    }

    #endregion
}
