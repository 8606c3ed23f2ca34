/*
 * Keeps the music, sound-effect, last-viewed-level and quality options across scenes and persists
 * them with ES2 under four tags of dataPath. Start writes defaults when the file is missing and
 * otherwise loads it, and SaveData writes the current values back. After each scene load it
 * gathers every AudioSource and applies the mute flags; a true flag means that channel is off.
 */
using UnityEngine;
using System.Collections;

public class GameEffectsManager : MonoBehaviour
{
	public static GameEffectsManager instance;
	public string dataPath = "stateData.txt";

	bool canSwitch = true;
	int qualityLevel = 1;
	bool musicSwitchState = false;
	bool soundEffectsSwitchState = false;
	int lastVeiwedLevel = 0;
	
	AudioSource[] audioSources;
	int loadedLevel = 0;
	
	// Use this for initialization
	void Awake ()
	{
		DontDestroyOnLoad(this.gameObject);
		loadedLevel = Application.loadedLevel;
	}
	
	void Start () 
	{
		instance = this;
		loadedLevel = Application.loadedLevel;
		// On first run the saved defaults equal the field initialisers, so nothing needs loading.
		if (!CreateData ())
		{
			LoadData ();
		}
	}
	void OnEnable ()
	{
		loadedLevel = Application.loadedLevel;
	}
	
	
	void OnLevelWasLoaded ()
	{
		loadedLevel = Application.loadedLevel;
		audioSources = null;
		audioSources = FindObjectsOfType (typeof (AudioSource)) as AudioSource[];
		SetAudioSorucesMute ();
	}
	
	bool CreateData ()
	{
		if (ES2.Exists (dataPath))
		{
			return false;
		}
		
		ES2.Save (false, dataPath + "?tag=music");
		ES2.Save (false, dataPath + "?tag=fx");
		ES2.Save (0, dataPath + "?tag=lastViewedLevel");
		ES2.Save (1, dataPath + "?tag=qualityLevel");
		
		return true;
	}
	void LoadData ()
	{
		musicSwitchState = ES2.Load<bool> (dataPath + "?tag=music");
		soundEffectsSwitchState = ES2.Load<bool> (dataPath + "?tag=fx");
		lastVeiwedLevel = ES2.Load<int> (dataPath + "?tag=lastViewedLevel"); 
		qualityLevel = ES2.Load<int> (dataPath + "?tag=qualityLevel");
	}
	public void SetLastVeiwedLevel (int currentVeiwedLevel)
	{
		lastVeiwedLevel = currentVeiwedLevel;
	}
	public int GetLastVeiwedLevel ()
	{
		return lastVeiwedLevel;
	}
	
	public void SaveData ()
	{
		ES2.Save (musicSwitchState, dataPath + "?tag=music");
		ES2.Save (soundEffectsSwitchState, dataPath + "?tag=fx");
		ES2.Save (lastVeiwedLevel, dataPath + "?tag=lastViewedLevel");
		ES2.Save (qualityLevel, dataPath + "?tag=qualityLevel");
	}
	
	IEnumerator enumWaitForFXFinish ()
	{
		// WaitForSeconds runs on scaled time and would not finish while the game is frozen at
		// timeScale 0, so the delay is skipped then. Otherwise the menu sound gets 0.3 s to play
		// before it is muted.
		if (Time.timeScale != 0)
		{
			yield return new WaitForSeconds (0.3f);
		}
		if (MenuFX.Instance)
		{
			MenuFX.Instance.Mute (true);
		}
		yield return null;
	}
	
	void SetAudioSorucesMute ()
	{
		// Before the first scene load this is null, and then only the music state is applied.
		int count = audioSources != null ? audioSources.Length : 0;
		for (int i = 0; i < count; i ++)
		{
			if (audioSources [i].tag == "MenuFX")
			{
				if (soundEffectsSwitchState)
				{
					StartCoroutine (enumWaitForFXFinish ());
				}
				else
				{
					if (MenuFX.Instance)
					{
						MenuFX.Instance.Mute (false);
					}					
				}
			}
			else if (audioSources [i].tag == "MusicPlayer")
			{
				
			}
			else
			{
				print (audioSources[i].name);
				if (soundEffectsSwitchState)
				{
					audioSources [i].mute = true;
				}
				else
				{
					audioSources [i].mute = false;
				}
			}
		}
		// Sources tagged MusicPlayer are skipped in the loop above; music is muted only through
		// MusicPlayer.Instance here.
		if (musicSwitchState)
		{
			MusicPlayer.Instance.Mute (true);
		}
		else
		{
			MusicPlayer.Instance.Mute (false);
		}
	}
	
	public void FlipMusic ()
	{
		musicSwitchState = !musicSwitchState;
		SetAudioSorucesMute ();
	}
	
	public void FlipFX ()
	{
		soundEffectsSwitchState = !soundEffectsSwitchState;
		SetAudioSorucesMute ();
	}
	public bool MusicOFF ()
	{
		return musicSwitchState;
	}
	public bool FXOFF ()
	{
		return soundEffectsSwitchState;
	}
	/// <summary>
	/// Unlike FlipMusic, this only stores the flag and returns the assigned value, so the mutes
	/// change at the next flip or scene load.
	/// </summary>
	public bool SetMusic (bool on)
	{
		return musicSwitchState = on;
	}
	public bool SetFX (bool on)
	{
		return soundEffectsSwitchState = on;
	}
	public int FlipQuality ()
	{
		// The stored level alternates between 1 and 2: a stored 2 selects Unity quality index 0,
		// and a stored 1 selects index 1.
		if (qualityLevel == 1)
		{
			qualityLevel = 2;
			QualitySettings.SetQualityLevel (0, true);
			return qualityLevel;
		}
		else
		{
			qualityLevel = 1;
			QualitySettings.SetQualityLevel (1, true);
			return qualityLevel;
		}
	}
	
	public int GetQualityLevel ()
	{
		return qualityLevel;
	}
	
	
	IEnumerator enumHoldHit ()
	{
		canSwitch = false;
		yield return new WaitForSeconds (0.1f);
		canSwitch = true;
	}
	
	public void EnableButtons (bool optionsButtonsSwitch)
	{
		canSwitch = optionsButtonsSwitch;
	}
}
