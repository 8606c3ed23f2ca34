/*
 * On Start this component sets itself disabled, remaining attached to its game object but
 * inactive.
 */
using UnityEngine;


public class GSDSplineI : MonoBehaviour
{
    
	/// <summary>
	/// Called when a [GSDSplineI] is first added to scene or duplicated.
	/// Will do the default V1 behavior of disabling the component.
	/// </summary>
	private void Start()
	{	
		// Disable the component
		enabled = false;
	}	
	
}
