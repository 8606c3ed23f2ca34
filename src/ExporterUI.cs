/*
 * Runs the color export panel: a tap on the export button sets isShowing, puts the pop menu into
 * showcase mode, shows the close control and runs ExportColors, and a tap on the close button
 * undoes all of that and hides every result panel. ExportColors shows one of three outcome panels
 * by checking the target app's folder, then its save file, then the result of
 * ColorMixer.SaveColorsToPath.
 */
using UnityEngine;
using System.IO;

public class ExporterUI : MonoBehaviour {

	public static ExporterUI Instance;

	// Inspector Objects
	public GameObject XoutObj;
	public TouchButtonLogic XoutButton;

	public GameObject notInstalled;
	public GameObject notCompatible;
	public GameObject colorsExported;
	public GameObject failedToExport;

	public TouchButtonLogic exportButton;

	private bool isShowing;

	private string bmxStreetsGameColorDataPath =
		"Device/storage/emulated/0/Android/data/com.mash.games.bmx.streets/files/exportedColorData.txt";
	private string bmxStreetsGameColorDataPathVersionCheck =
		"/data/user/0/com.mash.games.bmx.streets/files/colorData.txt";
	private string bmxStreetsGamePath = "/data/user/0/com.mash.games.bmx.streets";

	void Start () {
		Instance = this;
	}
	
	void Update () {
		// While showing, only the close button is polled.
		if (isShowing == true) {
			if (XoutButton.IsReleased()) {
				isShowing = false;
				PopMenuControls.Instance.ShowCase (false);

				XoutObj.SetActive(false);
				notInstalled.SetActive(false);
				notCompatible.SetActive(false);
				colorsExported.SetActive(false);
				failedToExport.SetActive(false);
			}
		} else if (exportButton.IsReleased()) {
			isShowing = true;
			PopMenuControls.Instance.ShowCase (true);
			XoutObj.SetActive(true);
			ExportColors();
		}
	}

	private void ExportColors () {
		// IF BMX Streets is not installed
		if (!Directory.Exists (bmxStreetsGamePath)) {
			notInstalled.SetActive(true);
		} 
		// IF BMX Streets isn't compatible with this app
		else if (!ES2.Exists (bmxStreetsGameColorDataPathVersionCheck)) {
			notCompatible.SetActive(true);
		}
		// ELSE export color data to BMX Streets specified file location
		else {
			colorsExported.SetActive(true);
			// Export color data failed
			if(!ColorMixer.Instance.SaveColorsToPath(bmxStreetsGameColorDataPath)){
				colorsExported.SetActive(false);
				failedToExport.SetActive(true);
			}
		}
	}

	public bool IsShowing (){
		return isShowing;
	}
}
