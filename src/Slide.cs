/*
 * Holds a slide's lock flag, which starts true, and switches its cover and completion stamp
 * objects on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slide : MonoBehaviour {
	public GameObject LockedCover, completeStamp;
	bool isLocked = true;
	// Use this for initialization
	void Start () {
	
	}
	
	
	
	public void SetLocked(bool locked)
	{
		LockedCover.SetActive(locked);
		isLocked = locked;
	}
	public bool IsLocked()
	{
	 return isLocked;
	}
	
	public void SetComplete()
	{
	completeStamp.SetActive(true);
	
	}
}
