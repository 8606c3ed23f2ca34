/*
 * Once Time.time, counted from application start, passes waitTime, loads the next scene by build
 * index a single time, through LevelPreLoader when an instance exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadNextLevelAfterTime : MonoBehaviour 
{
	private bool isLoading;

	public float waitTime = 2f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time > waitTime && isLoading == false)
		{
			if(LevelPreLoader.Instance)
			{
				LevelPreLoader.Instance.PreLoadLevel(Application.loadedLevel+1);
				LevelPreLoader.Instance.LoadLevel();
			}
			else
			{
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			isLoading = true;
		}
	}
}
