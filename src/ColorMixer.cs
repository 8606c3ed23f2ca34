using UnityEngine;

public class ColorMixer : MonoBehaviour {

	private enum State {
		eEnter,
		eIdle,
		eExit
	}

	public static ColorMixer Instance;

	private string dataPath = "colorData.txt";

	private float hue;
	// 0 - 360
	private float lightness;
	// 0 - 1
	private float saturation;
	// 0 - 1
	private bool isShowcasing;

	private State state;

	// Inspector references
	public TouchButtonLogic paintButton;
	public Material[] materials;
	public GUITexture[] selectedBars;
	public MySlider colorBar;
	public MySlider greyBar;
	public MySlider saturationBar;
	public GameObject[] swatchSelectedImg;
	public GUITexture saturationBarGUI;
	public TouchButtonLogic swatch1;
	public TouchButtonLogic swatch2;
	public TouchButtonLogic swatch3;
	public TouchButtonLogic swatch4;
	public TouchButtonLogic saveSwatch;
	public FadeInFadeOutColor textFader;
	public Swatch[] swatches;
	
	private int numOfSwatches;
	private int currentSwatch;

	private int selectedPart;

	public Color mixedColor1;
	public Color previousColor;
	public Color previousSwatchColor;

	void Awake () {
		Instance = this;

		numOfSwatches = swatches.Length;
		currentSwatch = 0;

		for (int i = 0; i < 4; i++) {
			swatchSelectedImg[i].SetActive(false);
		}
		
		swatchSelectedImg [currentSwatch].SetActive (true);

		// Calls Load to set colors based on save data
		LoadData();

		previousSwatchColor = swatches[currentSwatch].GetColor();
		previousColor = materials[0].color;

		SetSliderPositions();
	}

	void Update () {
		if (!isShowcasing) {
			if (state == State.eEnter) {
				// Sets the swatch border to be the one you just left
				previousSwatchColor = swatches[currentSwatch].GetColor ();

				// Turns on the border for the new swatch you are entering
				swatchSelectedImg [currentSwatch].SetActive (true);

				// Sets the current part to the pre-saved color
				materials[selectedPart].color = previousColor;

				// Sets the white swatch to always be white
				swatches [3].SetColor (new Color (1, 1, 1, 1));

				// Sets the new previous color to the current color in case you dont paint this color
				previousColor = materials[selectedPart].color;
				
				state = State.eIdle;

			} else if (state == State.eIdle) {
				// If you are on the white swatch, nothing can be mixed with that color... so return
				if(currentSwatch == 3){

				} else {
				//======================================================================================================
				// Gets the color data from the three color picking bars
				Color pickedColor = colorBar.GetColor ();
				// Sets visible bar of what color you have picked
				saturationBarGUI.color = pickedColor;
				// Stores the values of wher the sliders are
				hue = colorBar.GetPercent ();
				lightness = greyBar.GetPercent ();
				saturation = saturationBar.GetPercent ();
				
				// Mixes the current "new" color to the new values of the sliders
				mixedColor1 = HSVToRGB (hue, saturation, lightness);
				
				// Sets the color onto the bike part
				materials[selectedPart].color = mixedColor1;
				//======================================================================================================
				
				// Continusouly sets the swatch for visual representation of the current mix
				swatches[currentSwatch].SetColor(mixedColor1);
				
				// When you are happy with the mixture, hit the save button to paint the part permenatly
				if(paintButton.IsReleased ()) {
					previousColor = materials[selectedPart].color;

					// Saves the part's color to the save data
					SaveColorData(selectedPart);

					// You painted the part!
					textFader.RunFade ("Part Painted");
				}
				}
			}

			// Determines which swatch is picked ____________________________________________________________________________________
			if (swatch1.IsReleased ()) {
				swatches [currentSwatch].SetPrev (previousSwatchColor);
				swatchSelectedImg [currentSwatch].SetActive (false);
				
				currentSwatch = 0;
				
				SetSliderPositions ();
				state = State.eEnter;
				colorBar.UnHideViaAplha();
				greyBar.UnHideViaAplha();
				saturationBar.UnHideViaAplha();
			} else if (swatch2.IsReleased ()) {
				swatches [currentSwatch].SetPrev (previousSwatchColor);
				swatchSelectedImg [currentSwatch].SetActive (false);
				
				currentSwatch = 1;
				
				SetSliderPositions ();
				state = State.eEnter;
				colorBar.UnHideViaAplha();
				greyBar.UnHideViaAplha();
				saturationBar.UnHideViaAplha();
			} else if (swatch3.IsReleased ()) {
				swatches [currentSwatch].SetPrev (previousSwatchColor);
				swatchSelectedImg [currentSwatch].SetActive (false);
				
				currentSwatch = 2;
				
				SetSliderPositions ();
				state = State.eEnter;
				colorBar.UnHideViaAplha();
				greyBar.UnHideViaAplha();
				saturationBar.UnHideViaAplha();
			} else if (swatch4.IsReleased ()) {
				swatches [currentSwatch].SetPrev (previousSwatchColor);
				swatchSelectedImg [currentSwatch].SetActive (false);
				
				currentSwatch = 3;
				
				state = State.eEnter;
				colorBar.HideViaAplha();
				greyBar.HideViaAplha();
				saturationBar.HideViaAplha();
			} else if (saveSwatch.IsReleased ()) { 
				// Make sure they arent saving the white swatch... not necesarry 
				// for mixing, only to see their progress
				print ("SAVE HIT");
				if(currentSwatch != 3){
					swatches[currentSwatch].Set (mixedColor1, hue, saturation, lightness);
					previousSwatchColor = mixedColor1;
					// Banner for "SWATCH SAVED"
					textFader.RunFade ("Swatch Saved");
					// Saves the swatch data to the save data
					SaveSwatch (currentSwatch);
				}
			}
		} else {
			// Makes sure the part returns to its normal color, as 
			// "band aid" for unmixed colors
			materials [selectedPart].color = previousColor;
		}

		if (currentSwatch != 3) {
		// Continually colors the selected bar at the BACK of the screen to be the latest mix color
		selectedBars [currentSwatch].color = previousSwatchColor;
		}
	}
	
	//=============================================================================================
	public void SetSliderPositions (){
		// Sets the position val of the slider by its percentage
		saturationBar.SetPercentage (swatches [currentSwatch].GetS ());
		greyBar.SetPercentage (swatches [currentSwatch].GetV ());
		colorBar.SetPercentage (swatches [currentSwatch].GetH ());
	}

	public void SetPart(int partIndex) {
		if (selectedPart != partIndex) {
			// Sets the last selected part to the "non mixed" color
			materials [selectedPart].color = previousColor;
			previousColor = materials [partIndex].color;

			selectedPart = partIndex;

		}
	}
	//=============================================================================================

	// Turns R G and B into a number for hue
	public float getHue (float r, float g, float b) {

		float hue = 0;
		float mx = Mathf.Max(r, g, b);
		float mn = Mathf.Min(r, g, b);
		
		if(mx == mn){
			return 0;
		} else if(mx == r ){
			hue = (g - b) / (mx - mn);
		} else if (mx == g){
			hue = 2 + (b - r) / (mx - mn);
		} else if (mx == b){
			hue = 4 + (r - g)/(mx - mn);
		}
		
		hue *= 60;

		if (hue > 0){
			return Mathf.Floor (hue); 
		} else {
			return Mathf.Floor (360 + hue); 
		}
	}
	// Calculates RGB by Hue Lightness and Saturazion
	private Color CalcRGB (float H, float L, float S) {
		float C = (1f- Mathf.Abs(2f*L-1f))*S, hh = H*0.1666666f, X = C*(1-Mathf.Abs(hh % 2f-1)), m = L - C*0.5f;
		float r = 0f, g = 0f, b = 0f;

		if( H < 60 ){
			r = C;
			g = X;
			b = 0;
		} else if( H < 120 ){
			r = X;
			g = C;
			b = 0;
		} else if( H < 180 ){
			r = 0;
			g = C;
			b = X;
		} else if( H < 240 ){
			r = 0;
			g = X;
			b = C;
		} else if( H < 300 ){
			r = X;
			g = 0;
			b = C;
		} else {
			r = C;
			g = 0;
			b = X;
		}

		return new Color (r + m, g + m, b + m);
}

	// Turns Hue Saturation and Value to RGB (a Color)
	public static Color HSVToRGB( float H, float S, float V )
	{
		if (S == 0f)
			return new Color(V,V,V);
		else if (V == 0f)
			return new Color(0,0,0);
		else {
			Color col = Color.black;
			float Hval = H * 6f;
			int sel = Mathf.FloorToInt(Hval);
			float mod = Hval - sel;
			float v1 = V * (1f - S);
			float v2 = V * (1f - S * mod);
			float v3 = V * (1f - S * (1f - mod));
			switch (sel + 1) {
			case 0:
				col.r = V;
				col.g = v1;
				col.b = v2;
				break;
			case 1:
				col.r = V;
				col.g = v3;
				col.b = v1;
				break;
			case 2:
				col.r = v2;
				col.g = V;
				col.b = v1;
				break;
			case 3:
				col.r = v1;
				col.g = V;
				col.b = v3;
				break;
			case 4:
				col.r = v1;
				col.g = v2;
				col.b = V;
				break;
			case 5:
				col.r = v3;
				col.g = v1;
				col.b = V;
				break;
			case 6:
				col.r = V;
				col.g = v1;
				col.b = v2;
				break;
			case 7:
				col.r = V;
				col.g = v3;
				col.b = v1;
				break;
			}
			col.r = Mathf.Clamp (col.r, 0f, 1f);
			col.g = Mathf.Clamp (col.g, 0f, 1f);
			col.b = Mathf.Clamp (col.b, 0f, 1f);
			return col;
		}
	}
	
	public bool SetShowCase (bool on) {
		return (isShowcasing = on);
	}
	
	private void LoadData () {
		// Check if any color mixing data has been previously saved
		// If so, sets the materials' color to such saved data
		if (ES2.Exists (dataPath)) {
			int count = materials.Length;
			for (int i = 0; i < count; i++) {
				materials [i].color = ES2.Load<Color> (dataPath + "?tag=" + materials[i].name);
			}
			
			Color saveColor = ES2.Load<Color> (dataPath + "?tag=swatch1color");
			float savedH = ES2.Load<float> (dataPath + "?tag=swatch1H");
			float savedS = ES2.Load<float> (dataPath + "?tag=swatch1S");
			float savedV = ES2.Load<float> (dataPath + "?tag=swatch1V");
			
			swatches[0].Set (saveColor, savedH, savedS, savedV);

			saveColor = ES2.Load<Color> (dataPath + "?tag=swatch2color");
			savedH = ES2.Load<float> (dataPath + "?tag=swatch2H");
			savedS = ES2.Load<float> (dataPath + "?tag=swatch2S");
			savedV = ES2.Load<float> (dataPath + "?tag=swatch2V");
			
			swatches[1].Set (saveColor, savedH, savedS, savedV);

			saveColor = ES2.Load<Color> (dataPath + "?tag=swatch3color");
			savedH = ES2.Load<float> (dataPath + "?tag=swatch3H");
			savedS = ES2.Load<float> (dataPath + "?tag=swatch3S");
			savedV = ES2.Load<float> (dataPath + "?tag=swatch3V");
			
			swatches[2].Set (saveColor, savedH, savedS, savedV);
		} 
		// Saves session if there isn't a save already
		else {
			int count = materials.Length;
			for (int i = 0; i < count; i++) {
				ES2.Save<Color> (materials [i].color, dataPath + "?tag=" + materials[i].name);
			}
			
			swatches[0].Set (new Color (0.247f, 0.498f, 0.498f, 1),0.5f, 0.5f, 0.5f);
			ES2.Save<Color> (swatches[0].GetColor(), dataPath + "?tag=swatch1color");
			ES2.Save<float> (swatches[0].GetH(), dataPath + "?tag=swatch1H");
			ES2.Save<float> (swatches[0].GetS(), dataPath + "?tag=swatch1S");
			ES2.Save<float> (swatches[0].GetV(), dataPath + "?tag=swatch1V");
			
			swatches[1].Set (new Color (0, 0, 0, 1),0.5f, 0.0f, 0.0f);
			ES2.Save<Color> (swatches[1].GetColor(), dataPath + "?tag=swatch2color");
			ES2.Save<float> (swatches[1].GetH(), dataPath + "?tag=swatch2H");
			ES2.Save<float> (swatches[1].GetS(), dataPath + "?tag=swatch2S");
			ES2.Save<float> (swatches[1].GetV(), dataPath + "?tag=swatch2V");
			
			swatches[2].Set (new Color (1, 1, 1, 1),0.5f, 0.0f, 1.0f);
			ES2.Save<Color> (swatches[2].GetColor(), dataPath + "?tag=swatch3color");
			ES2.Save<float> (swatches[2].GetH(), dataPath + "?tag=swatch3H");
			ES2.Save<float> (swatches[2].GetS(), dataPath + "?tag=swatch3S");
			ES2.Save<float> (swatches[2].GetV(), dataPath + "?tag=swatch3V");
		}
	
	}
	
	private void SaveSwatch (int swatch) {
		int tag = swatch + 1;
		ES2.Save<Color> (swatches[swatch].GetColor(), dataPath + "?tag=swatch" + tag + "color");
		ES2.Save<float> (swatches[swatch].GetH(), dataPath + "?tag=swatch" + tag + "H");
		ES2.Save<float> (swatches[swatch].GetS(), dataPath + "?tag=swatch" + tag + "S");
		ES2.Save<float> (swatches[swatch].GetV(), dataPath + "?tag=swatch" + tag + "V");
	}

	// Saves the part's color
	private void SaveColorData(int mat) {
		ES2.Save<Color> (materials[mat].color, dataPath + "?tag=" + materials[mat].name);
	}

	/// <summary>
	/// Saves the colors to path.
	/// </summary>
	/// <returns><c>true</c>, if colors to path was saved, <c>false</c> otherwise.</returns>
	/// <param name="path">Path to the file that will be overwritten or created if it doesn't exist.</param>
	public bool SaveColorsToPath (string path) {
		int count = materials.Length;
		try {
		for (int i = 0; i < count; i++) {
			ES2.Save<Color> (materials [i].color, path + "?tag=" + materials[i].name);
		}
		} catch (System.Exception) { return false; }
		return true;
	}
}
