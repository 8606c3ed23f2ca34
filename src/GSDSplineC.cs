/*
 * A component that turns itself off in Start, staying attached to its object but inactive.
 */
using UnityEngine;


public class GSDSplineC : MonoBehaviour
{
    
	/// <summary>
	/// Called when a [GSDSplineC] is first added to scene or duplicated.
	/// Will do the default V1 behavior of disabling the component.
	/// </summary>
	private void Start()
	{
		// Disable the component
		enabled = false;
	}
}
