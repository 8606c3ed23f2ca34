using UnityEngine;

public class SplashSceneManager : MonoBehaviour {

	public string levelToLoad;
	public float splashTime;

	void Start () {
		
	}
	

	void Update () {
		
		if(Time.time > splashTime) {
			Application.LoadLevel(levelToLoad);
		}
			 
				
	}//end of update method
}//end of class
