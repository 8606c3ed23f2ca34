/*
 * Moves this object between its starting position and levelSelectTrans while the A or S key is
 * held, covering a fixed fraction of the remaining distance each frame.
 */
using UnityEngine;

public class selectorFlyer : MonoBehaviour {

    Transform myTransform;
    Vector3 originalPos;
    public Transform levelSelectTrans;

    public float flySpeed = 4f;

	// Use this for initialization
	void Start () 
    {

        myTransform = transform;
        originalPos = myTransform.position;
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if(Input.GetKey(KeyCode.A))
        {
            //Lerp to new position
            myTransform.position = Vector3.Lerp(myTransform.position, levelSelectTrans.position, flySpeed * Time.deltaTime);
            myTransform.eulerAngles = lerpAngles(myTransform.eulerAngles, levelSelectTrans.eulerAngles, flySpeed);
        }

        if (Input.GetKey(KeyCode.S))
        {
            // Only the position returns. The starting rotation is never stored, so the object
            // keeps whatever rotation holding A left it with.
            myTransform.position = Vector3.Lerp(myTransform.position, originalPos, flySpeed * Time.deltaTime);
        }

        //If at set positiuons 
        if ((myTransform.position - levelSelectTrans.position).magnitude < 0.03f)
        {
            print("HERE AT LEVEL SELECT MENUYE");
        }
	}



    /// <summary>
    /// LerpAngle wraps each axis at 360, so going from 350 to 10 degrees turns 20 degrees through 0
    /// rather than 340 degrees back.
    /// </summary>
    Vector3 lerpAngles(Vector3 from, Vector3 to, float Speed)
    {
        //Used to lerp angles so they spin the shortest way around to reach the target
        return new Vector3(
        Mathf.LerpAngle(from.x, to.x, Speed * Time.deltaTime),
        Mathf.LerpAngle(from.y, to.y, Speed * Time.deltaTime),
        Mathf.LerpAngle(from.z, to.z, Speed * Time.deltaTime));
    }

}
