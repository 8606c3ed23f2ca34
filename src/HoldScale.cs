/*
 * Resets this object's local scale to one on every frame.
 */
using UnityEngine;

public class HoldScale : MonoBehaviour 
{
    #region methods

    void Start() {}

    void Update() 
    {
        transform.localScale = Vector3.one;         //hold the scale at one
    }

    #endregion
}
