/*
 * Each frame sets this object's X scale to the LevelPreLoader's load progress and keeps Y and Z,
 * so the bar grows as the level loads.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour {
	Transform myTransform;


	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
	}

	void OnLevelWasLoaded()
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		myTransform.localScale = new Vector3(LevelPreLoader.Instance.GetLevelLoadPRegress(), myTransform.localScale.y, myTransform.localScale.z);
	}
}
