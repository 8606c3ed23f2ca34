/*
 * When enabled, shows the next-level button if the following level is unlocked and this is not the
 * last level. It shows the previous-level button past the first level scene.
 */
using UnityEngine;

public class NextLevelButtonActive : MonoBehaviour {

	public GameObject nextLevelObj;
	public GameObject PRevLevelObj;

	// Use this for initialization
	void Awake () 
	{
		nextLevelObj.SetActive(false);
		PRevLevelObj.SetActive(false);
	}
	
void OnEnable()
	{
		if(LevelManager.Instance.IsLevelLocked(Application.loadedLevel - LevelManager.Instance.GEtLevelOffset() + 1) == false &&
		   Application.loadedLevel - LevelManager.Instance.GEtLevelOffset() < LevelManager.Instance.GetNumOfLevels() - 1) 
		{
			nextLevelObj.SetActive(true);
		}
		
		if(Application.loadedLevel > LevelManager.Instance.GEtLevelOffset())
		{
			PRevLevelObj.SetActive(true);
		}
	}
}
