/*
 * Scatters the child objects at start and then, after delayTime, pulls each one back toward its
 * recorded position on every frame.
 */
using UnityEngine;
using System.Collections;

public class matrixEffect : MonoBehaviour 
{
    #region public vars
    public float startDistanceMax = 0.0f;
    public float startDistanceMin = 0.0f;
    public float speed = 0.0f;
    public float delayTime = 0.0f;
    #endregion

    #region private vars

    private Vector3[] originalLocations = null;
    private Transform[] orginalTranforms = null;
    private bool hasRun = false;
    #endregion

    #region public bools
    public bool runScript = true;
    #endregion

    #region methods

    void Start() 
    {
        orginalTranforms = GetComponentsInChildren<Transform>();
        originalLocations = new Vector3[orginalTranforms.Length];
        // Index 0 is skipped because it is this object's own transform, which
        // GetComponentsInChildren lists first, so only the children are scattered and moved.
        for(int i = 1; i < originalLocations.Length; i++)           //for each transfrom in this object
        {
            originalLocations[i] = orginalTranforms[i].position; //get the original posiitons of each transfrom
        }

        int multi = 1;
        for (int i = 1; i < originalLocations.Length; i++)           //for each transfrom in this object
        {
            float scatter = Random.Range(startDistanceMin, startDistanceMax)*multi;
            // Only x and z are scaled, by a random factor whose sign alternates from one child to
            // the next; a child at (2, 1, 3) with factor 4 moves to (8, 1, 12), and the next child
            // gets a negative factor.
            orginalTranforms[i].position = new Vector3(orginalTranforms[i].position.x * scatter, orginalTranforms[i].position.y, orginalTranforms[i].position.z*scatter);  //get a random spot in view
            multi *= -1;

        }
    }

    void Update() 
    {
        if (!hasRun && runScript)
        {
            hasRun = true;
            StartCoroutine(startDelay());
        }
    }

    private IEnumerator startDelay()
    {
        yield return new WaitForSeconds(delayTime);
        while (true)
        {
            LerpToPos();
            yield return null;
        }
    }

    private void LerpToPos()
    {
        for (int i = 1; i < orginalTranforms.Length; i++)           //for each transfrom in this object
        {
            // Each frame covers speed * deltaTime of the remaining distance, so the children slow
            // down as they near home, and the loop never ends.
            orginalTranforms[i].position = Vector3.Lerp(orginalTranforms[i].position, originalLocations[i], speed*Time.deltaTime); //lerp from current spot to original position
        }
    }

    #endregion
}
