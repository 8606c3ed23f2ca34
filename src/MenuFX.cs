/*
 * Shared player for menu sound effects: Start registers it as Instance, and PlaySound plays one
 * clip by index.
 */
using UnityEngine;

public class MenuFX : MonoBehaviour {
	public static MenuFX Instance;

	AudioSource source;
	public AudioClip[] clips;

	 int clipsSize = 0;

	 int currentTrack;

	// Use this for initialization
	void Start () 
	{
		Instance = this;

		source = GetComponent<AudioSource>();

		clipsSize = clips.Length;
	}

	public void PlaySound(int soundID)
	{
		// Out-of-range IDs play nothing, e.g. ID 3 with three clips.
		if(soundID >= 0 && soundID < clipsSize) 
		{
			source.PlayOneShot(clips[soundID]);
		}
	}
	public void Mute(bool yes)
	{
		source.mute = yes;
	}
	
}
