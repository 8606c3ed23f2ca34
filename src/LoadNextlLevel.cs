/*
 * On its first frame it loads the scene after the current one, through LevelPreLoader when one
 * exists and directly otherwise, and isLoading stops repeat requests.
 */
using UnityEngine;

public class LoadNextlLevel : MonoBehaviour {

	bool isLoading;
	// Use this for initialization
	void Start () {
	 
	  
	}
	
	// Update is called once per frame
	void Update () {
	
	    if(!isLoading){
		
			if(LevelPreLoader.Instance){
				LevelPreLoader.Instance.PreLoadLevel(Application.loadedLevel + 1);
				LevelPreLoader.Instance.LoadLevel();
			}
			else{
				Application.LoadLevel(Application.loadedLevel + 1);			
			}
				     
			isLoading = true;
		    
		}	
	}
}
