/*
 * On enable, finds every object with this tag and, if there is more than one, destroys the second
 * one returned.
 */
using UnityEngine;

public class SingletonDuplicateFix : MonoBehaviour {
GameObject[] objects;
	// Use this for initialization
	
	void OnEnable()
	{  objects = GameObject.FindGameObjectsWithTag(tag);
	  if(objects.Length>1)
		{
		 Destroy(objects[1]);
		}
	
	}
	void Update () {

	}
}
