/*
 * Writes this object's name into the first GUIText on it or a child.
 */
using UnityEngine;

public class SetTextToNameOFParent : MonoBehaviour {

	void Start () {
		gameObject.GetComponentInChildren<GUIText>().text = name;
	}
}
