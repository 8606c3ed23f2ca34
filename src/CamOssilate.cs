/*
 * Shakes the camera vertically once per impact. RunImpact, which also runs while G is held, starts
 * a coroutine that dips local y below the starting height and brings it back. isBusy blocks a
 * second impact until the first one ends.
 */
using UnityEngine;
using System.Collections;

public class CamOssilate : MonoBehaviour {

	public static CamOssilate Instance;
	bool isBusy=false;
		Transform myTrasform;
		public float impactAmplitude;
		public float impactSpeed;

		Vector3 originalPos;

		float WavePos=0.0f;
		  float currentTime=0.0f;
		void Start () {
		myTrasform = transform;
		originalPos = myTrasform.localPosition;
		Instance = this;
		}
		
		void Update () {
		if (Input.GetKey (KeyCode.G)) {
			RunImpact();
		}
	}
	public void RunImpact(){
		if (isBusy == false) {
						isBusy = true;
						StartCoroutine (enumImpact (myTrasform.localPosition, originalPos));
				} else {

		}

	}
	IEnumerator enumImpact(Vector3 startPos, Vector3 EndPos){

		currentTime = 0.001f;
			
		WavePos = currentTime * impactSpeed ;
		// WavePos runs from near 0 to pi, giving one half sine. With impactSpeed 6 the dip lasts
		// about 0.52 s and reaches impactAmplitude below EndPos.y at its lowest point.
		while (WavePos <= 3.14f) {
			myTrasform.localPosition = new Vector3(myTrasform.localPosition.x,EndPos.y + impactAmplitude *-Mathf.Sin(WavePos),myTrasform.localPosition.z);
						currentTime += Time.deltaTime;
			WavePos = currentTime * impactSpeed ;
			yield return new WaitForEndOfFrame();
				}
		isBusy = false;
		}
	void RevertImpactWave(){
		print ("invert");
		currentTime = currentTime-3.14f;
	}


}
