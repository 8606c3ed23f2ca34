/*
 * Turns itself off on start, in the editor as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class GSDRoad : MonoBehaviour {
	
	void Start () {
		enabled = false;
	}
}
