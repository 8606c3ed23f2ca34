/*
 * Keeps a screen rectangle from two corners in any order; each corner setter recomputes the
 * bounds, and TestHit accepts only points strictly inside, not on an edge.
 */
using UnityEngine;

public class ScreenColisionBox : MonoBehaviour {

	// Current corners of the bounds
	Vector2 topCorner;
	Vector2 bottomCorner;

	float Xmin;
	float Xmax;
	float Ymin;
	float Ymax;

	/// <summary>
	/// Corners (40,20) and (10,50) give x 10 to 40, y 20 to 50.
	/// </summary>
	void SetMINMAX () {
		Xmin = Mathf.Min (topCorner.x, bottomCorner.x);
		Xmax = Mathf.Max (topCorner.x, bottomCorner.x);
		Ymin = Mathf.Min (topCorner.y, bottomCorner.y);
		Ymax = Mathf.Max (topCorner.y, bottomCorner.y);
	}

	public void SetTopCorner (Vector2 newValues) {
		topCorner = newValues;

		SetMINMAX ();
	}
	
	public void SetBottomCorner (Vector2 newValues) {

		bottomCorner = newValues;

		SetMINMAX ();

	}
	
	public bool TestHit (Vector2 hitPos) {
		return (hitPos.x > Xmin && hitPos.x < Xmax && hitPos.y > Ymin && hitPos.y < Ymax);
	}

	void OnDrawGizmosSelected() {
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(Vector3.zero, Vector3.up*5);
	}
}
