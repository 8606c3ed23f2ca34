/*
 * Disables itself on Start but leaves hide flags alone, so the object stays visible in the editor;
 * ToggleHideFlags lets other code hide or show both this component and its transform in the
 * hierarchy.
 */
using UnityEngine;


public class GSDSplineN : MonoBehaviour
{
	/// <summary>
	/// Called when a [GSDSplineN] is first added to scene or duplicated.
	/// Will do the default V1 behavior of disabling the component but NOT marking GO as hidden.
	/// </summary>
	private void Start()
	{
		// Disable the component
		enabled = false;
		
		// Don't hide this Node GOs -- We want them visible in the Editor!
	}
	
	/// <summary>
	/// Helper routine to toggle HideFlags for this object and it's transform.
	/// </summary>
	/// <param name="bIsHidden">true=set HideInHierarchy, false=reset to HideFlags.None.</param>	
	public void ToggleHideFlags(bool bIsHidden)
	{
		// Each branch assigns the whole flag value, so passing false also clears any other hide
		// flags set before.
		if (bIsHidden)
		{
			hideFlags = HideFlags.HideInHierarchy;
			transform.hideFlags = HideFlags.HideInHierarchy;
		}
		else 
		{
			hideFlags = HideFlags.None;
			transform.hideFlags = HideFlags.None;
		}
	}
	
}
