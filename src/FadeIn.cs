/*
 * Fades its GUITexture's alpha from 1 to 0 over roughly fadeInTime seconds, on Start and on each
 * RunFade call.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(GUITexture))]
public class FadeIn : MonoBehaviour {

	GUITexture texture;

	// Fade in time for this fading element
	public float fadeInTime;

	// Use this for initialization
	void Start () {
		texture = GetComponent<GUITexture> ();

		StartCoroutine (enumRunFade ());
	}

	public void RunFade () {
		StartCoroutine (enumRunFade ());
	}
	
	IEnumerator enumRunFade () {
		Color col = texture.color;
		float step = Time.deltaTime / fadeInTime;
		float percent = 1;
		
		col.a = percent;
		texture.color = col;
		while (percent > 0) {
			col.a = percent;
			texture.color = col;
			// Recomputed each frame, so a 0.02 s frame with fadeInTime 2 lowers alpha by 0.01.
			step = Time.deltaTime / fadeInTime;
			percent-= step;
			
			yield return new WaitForEndOfFrame ();
		}
		
		col.a = 0;
		texture.color = col;
		
		yield return null;
	}
}
