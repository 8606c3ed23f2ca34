/*
 * Resets this object's local rotation to zero every frame, so it always matches its parent's
 * rotation.
 */
using UnityEngine;

public class HoldZeroRotation : MonoBehaviour 
{
    #region methods

    void Start() { }

    void Update()
    {
        transform.localEulerAngles = Vector3.zero;      //hold the rotation at zero
    }

    #endregion
}
