using UnityEngine;

public class LevelInfo : MonoBehaviour {
	
	public static LevelInfo Instance;

	public int levelID;
	
	// Use this for initialization
	void Start () {
		Instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public int GetLevelID(){
		return levelID;
	}
}
