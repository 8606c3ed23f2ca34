/*
 * Fades a full-screen GUITexture on the title page: FadeOut raises alpha to 1 and then sets a flag
 * that callers poll through HasFadded, while enumFadeIn lowers it to 0. After each scene load,
 * running fades stop and Update clears the alpha once 0.4 seconds have passed, so a screen left
 * dark by a fade is uncovered.
 */
using UnityEngine;
using System.Collections;

public class LoadLevelEffect : MonoBehaviour {

	/// <summary>
	/// LOAD LEVEL BY FADING IN AND OUT. placed in title page
	/// </summary>
	
	public static LoadLevelEffect Instance;
	public float fadeSpeed;
	public float fadeSpeedOut;
	GUITexture fadeScreen;
	bool hasFadded;
	bool hasResetFade;
	Color orignialColor;
	// Use this for initialization
	void Start () {
	
		Instance = this;
		fadeScreen = GetComponent<GUITexture>();
		orignialColor = fadeScreen.color;

	}
	

	void OnLevelWasLoaded() {
		StopAllCoroutines();
		hasResetFade = false;
	}
	
	//AUTO CORRECT LOAD ERROR HACK
	void Update(){
		//check  if level loaded against lag
		if(!hasResetFade && Time.timeSinceLevelLoad > 0.4f){
			// Set first so the alpha reset happens once per scene; OnLevelWasLoaded clears it
			// again.
			hasResetFade = true;
			Color temp = fadeScreen.color;
		        temp.a = 0f;
			fadeScreen.color = temp;
		}
	}

	IEnumerator enumFadeIn(){
		//in game background color fade
		Color temp = fadeScreen.color;
		while(temp.a >= 0){	
			fadeScreen.color = temp;
			temp.a -= Time.deltaTime * fadeSpeed;
			yield return new WaitForEndOfFrame();       
		}
		temp.a = 0;
		fadeScreen.color = temp;
	
	}

IEnumerator enumFadeOut(){
	    Color temp = fadeScreen.color;
		while(temp.a <= 1){	
			fadeScreen.color = temp;
		    temp.a +=Time.deltaTime * fadeSpeedOut;
			yield return new WaitForEndOfFrame();
		
		}
        
        temp.a = 1;
		fadeScreen.color = temp;
		
		// Never reset, so after the first fade-out HasFadded stays true.
		hasFadded = true;
		yield return null;
}

	public void FadeOut(){
		StartCoroutine(enumFadeOut());
		
	
	}

	
	public bool HasFadded(){
	   return hasFadded;	
	}

    public void SetScreenBlack() {
        Debug.LogError("SET SCREEN BLACK");
        Color temp = orignialColor;
        temp.a = 128;
        fadeScreen.color = temp;
    }
}
