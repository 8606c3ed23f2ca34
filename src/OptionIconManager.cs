/*
 * Keeps the music and effects "off" icons in step with GameEffectsManager every frame. It also
 * turns button releases into setting changes and saves them at once. Only one switch is handled
 * per frame, checked in the order music, effects, then quality. enumHoldHit blocks further
 * switches for 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class OptionIconManager : MonoBehaviour {
public GameObject musicOff, soundOff;
public TouchButtonLogic musicSwitch;
public TouchButtonLogic soundEffectsSwitch;
public TouchButtonLogic qualitySwitch;
public GUIText qualityText;
GameEffectsManager effectMan;
bool canSwitch = true;
int qualityLevel = 1;
	// Use this for initialization
	void Start () {
	effectMan = GameEffectsManager.instance;
	qualityText.text = "Quality : " + effectMan.GetQualityLevel().ToString();
	}
	
	// Update is called once per frame
	void Update () {
	  if(effectMan.MusicOFF())
	  {
	   musicOff.SetActive(true);
	  }else{
	  musicOff.SetActive(false);
	  }
	if(effectMan.FXOFF())
	  {
	   soundOff.SetActive(true);
	  }else{
	  soundOff.SetActive(false);
	  }
	  if(canSwitch)
	  {
		if(musicSwitch.IsReleased())
		{
		  StartCoroutine(enumHoldHit());
		  effectMan.FlipMusic();
		  effectMan.SaveData();
		}else 
		if(soundEffectsSwitch.IsReleased())
		{
		  StartCoroutine(enumHoldHit());
		  effectMan.FlipFX();
		  effectMan.SaveData();
		}else 
		if(qualitySwitch.IsReleased())
		{
		  StartCoroutine(enumHoldHit());
		  // FlipQuality returns the new level, which goes straight into the label.
		  qualityLevel  = effectMan.FlipQuality();
		  qualityText.text = "Quality : " + qualityLevel.ToString();
		  effectMan.SaveData();
		}
	   }
	}
	
	IEnumerator enumHoldHit()
	{
	 canSwitch = false;
	 yield return new WaitForSeconds(0.1f);
	 canSwitch = true;
	
	}
}
