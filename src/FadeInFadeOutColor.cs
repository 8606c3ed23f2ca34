using UnityEngine;
using System.Collections;

[RequireComponent (typeof(GUIText))]
public class FadeInFadeOutColor : MonoBehaviour {

	GUIText text;

	// Fade in time for this fading element
	public float fadeInTime;
	public float fadeOutTime;

	// Use this for initialization
	void Start () {
		text = GetComponent<GUIText> ();
	}

	public void RunFade (string txt) {
		StartCoroutine (enumRunFade (txt));
	}
	
	IEnumerator enumRunFade (string txt) {
		// Sets txt to the desired string
		text.text = txt;

		// Sets alpha to 0
		Color col = text.color;
		float step = Time.deltaTime / fadeInTime;
		float percent = 0;
		
		// Fade in
		while (percent <= 1) {
			col.a = percent;
			text.color = col;
			step = Time.deltaTime / fadeInTime;
			percent += step;
			
			yield return new WaitForEndOfFrame ();
		}
		
		// Fade out
		while (percent > 0) {
			col.a = percent;
			text.color = col;
			step = Time.deltaTime / fadeOutTime;
			percent -= step;

			yield return new WaitForEndOfFrame ();
		}
		
		col.a = 0;
		text.color = col;
		
		yield return null;
	}
}
