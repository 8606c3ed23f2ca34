/*
 * Disables itself as soon as Start runs, so it stays on the object without being active.
 */
using UnityEngine;


public class GSDSplineF : MonoBehaviour 
{
    
	/// <summary>
	/// Called when a [GSDSplineF] is first added to scene or duplicated.
	/// Will do the default V1 behavior of disabling the component.
	/// </summary>
	private void Start()
	{
		// Disable the component
		enabled = false;
	}
}
