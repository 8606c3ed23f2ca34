/*
 * Shows frames per second on the attached GUIText each frame, worked out from the last frame time;
 * a 0.016 second frame shows 62.50.
 */
using UnityEngine;

public class FPSTracker : MonoBehaviour 
{
    #region private vars
    private GUIText text = null;
    #endregion
    #region methods

    void Start() 
    {
        text = GetComponent<GUIText>();
    }

    void Update() 
    {
        float fps = 1.0f / Time.deltaTime;         //easy fps tracker
        text.text = fps.ToString("F2");
    }

    #endregion
}
