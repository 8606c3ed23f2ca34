/*
 * Component holding a private isDead flag, with an empty Start.
 */
using UnityEngine;

public class playerManager : MonoBehaviour {

	bool isDead = false;
	void Start () {
	
	}

}
