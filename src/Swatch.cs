using UnityEngine;

[RequireComponent (typeof (GUITexture))]
public class Swatch : MonoBehaviour {

	GUITexture thisTexture;

	public float H;
	public float S;
	public float V;

	public Color col;

	// Use this for initialization
	void Start () {
		thisTexture = GetComponent<GUITexture> ();
	}

	public void Set (Color color, float h, float s, float v) {

		col = color;

		if (!thisTexture) {
			thisTexture = GetComponent<GUITexture>();
		}

		thisTexture.color = color;
		H = h;
		V = v;
		S = s;
	}

	public void SetColor (Color newcol) {
		thisTexture.color = newcol;
	}

	// constantly set new color and remember old color
	public void SetPrev (Color prevCol) {
		thisTexture.color = prevCol;
		col = prevCol;
	}

	// returns HSV to PopMenu script
	public float GetH () {
		return H;
	}

	public float GetS () {
		return S;
	}

	public float GetV () {
		return V;
	}

	// returns the stored color
	public Color GetColor () {
		return col;
	}
	
	public void SetH (float value) {
		H = value;
	}
	
	public void SetS (float value) {
		S = value;
	}
	
	public void SetC (float value) {
		V = value;
	}
}
