/*
 * Destroys its game object once it has existed over 0.75 seconds.
 */
using UnityEngine;

public class rocketLifetime : MonoBehaviour {
	
	private float lifeTime;

	void Update () {

		lifeTime += Time.deltaTime;
		if (lifeTime > 0.75f)
		{
			DestroyObject(gameObject);
		}
	}
}
