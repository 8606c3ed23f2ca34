/*
 * Disables itself on start, both in the editor and in play.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class GSDTerrain : MonoBehaviour {

	void Start () {
        enabled = false;
	}
}
