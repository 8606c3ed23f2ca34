/*
 * Kept across scene changes, it loads a chosen level by way of the loadingScreen scene.
 * PreLoadLevel stores the target index and the current scene. LoadLevel then opens the loading
 * screen and runs a coroutine that loads the target asynchronously, holding activation until
 * loading reaches 0.9. OnLevelWasLoaded zeroes the progress fields after each scene load.
 */
using UnityEngine;
using System.Collections;

public class LevelPreLoader : MonoBehaviour {

	public static LevelPreLoader Instance;
	
	int levelToLoad;

	int lastLoadedLevel;
	int currentlevel;

	public bool isReady;
	bool loadLevel;

	float levelLoadProgress;
	float timeInLoadingScreen;
	
	void Awake(){
		levelToLoad = 0;
		Instance = this;
		DontDestroyOnLoad (this);
	}
	
	
	// Use this for initialization
	void Start () {
		 currentlevel = Application.loadedLevel;
		print (currentlevel);
	}
	
	void OnLevelWasLoaded(){
		loadLevel = false;
		isReady = false;
		levelLoadProgress = 0.0f;
		timeInLoadingScreen = 0;

	}

	void Update(){
		timeInLoadingScreen += Time.deltaTime;
	}
	
	public void OnApplicationQuit(){
		StopAllCoroutines ();
	}
	
	public void LoadLevel(){
		
		Application.LoadLevel ("loadingScreen");
		
		StopAllCoroutines ();
		StartCoroutine (enumPreLoad ());
		
	}
	
	public void PreLoadLevel(int levelNum){
		lastLoadedLevel = Application.loadedLevel;
		levelToLoad = levelNum;
	}
	
	IEnumerator enumPreLoad(){
		print ("IENUM PRELOAD ENTER");
		print ("LEVEL NUM TO LOAD: " + levelToLoad);
		
		yield return new WaitForSeconds(0.3f);
		timeInLoadingScreen = 0;
		
		AsyncOperation asyncLoader = Application.LoadLevelAsync (levelToLoad);

		
		yield return new WaitForEndOfFrame();
		
		// While allowSceneActivation is false, progress stops at 0.9, so this loop ends once the
		// scene data is loaded.
		while (asyncLoader.progress < 0.9f) {
			asyncLoader.allowSceneActivation = false;
			levelLoadProgress = asyncLoader.progress;
			print("levelLoadProgress : " + levelLoadProgress);
			yield return null;
		} 
		
		// The added 0.11 lifts a 0.9 reading to about 1.01, so a progress display shows full as
		// activation begins.
		levelLoadProgress = asyncLoader.progress + 0.11f;
		asyncLoader.allowSceneActivation = true;
		LevelManager.Instance.SetActiveLevel (levelToLoad);
		
		yield return asyncLoader;
	}
	
	public int GetLastLoadedLevel(){
		return lastLoadedLevel;
	}
	
	public float GetLevelLoadPRegress(){
		return levelLoadProgress;
		
	}
}
