/*
 * Picks background music by scene. The menu scene gets track 0 at menu volume, and play scenes get
 * their listed track at play volume. Whenever nothing is playing outside scene 0, a random track
 * starts.
 */
using UnityEngine;



public class MusicPlayer : MonoBehaviour {

	public static MusicPlayer Instance;

	AudioSource source;
	public AudioClip[] tracks;
	public int[] trackLevelIDS;

	int numOfTracks;

	int currentTrack = -1;
	int currentLvl = -1;

	int lastLevel = -1;
	public float MenuVolume;
	public float playVolume;

	void Awake()
	{
		Instance = this;

		source = GetComponent<AudioSource>();

		numOfTracks = tracks.Length;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!source.isPlaying && Application.loadedLevel != 0) 
		{
			PlayRandomSong();
		}
	}

	void OnLevelWasLoaded()
	{
		// Keeping the previous scene lets PlayForLevelID skip restarting the music when the same
		// scene reloads.
		lastLevel = currentLvl;
		currentLvl = Application.loadedLevel;


		

		if(currentLvl > 0)
		{
			if(currentLvl == 2) 
			{
				// Track 0 carries on uninterrupted if the menu is reloaded while it plays.
				source.volume = MenuVolume;
				if(currentTrack != 0) 
				{
					currentTrack = 0;
					source.clip = tracks[currentTrack];
					source.Play();
				}


			}
			else if(currentLvl >= LevelManager.Instance.GEtLevelOffset() && currentLvl < Application.levelCount - 1)
			{
				source.volume = playVolume;
				PlayForLevelID();
			}
		}
	}

	void PlayForLevelID()
	{
		// The index is the scene minus the level offset, e.g. scene 5 with offset 3 reads
		// trackLevelIDS[2].
		int trackID = trackLevelIDS[Application.loadedLevel - LevelManager.Instance.GEtLevelOffset()]; 

		if(currentLvl != lastLevel && trackID != currentTrack) 
		{
			currentTrack = trackID;
			source.clip = tracks[currentTrack];
			source.Play();
		}
	}

	void PlayNextSong()
	{
		currentTrack ++;
		if(currentTrack >= numOfTracks) currentTrack = 0;
		source.clip = tracks[currentTrack];
		source.Play();
	}

	void PlayRandomSong()
	{
		currentTrack = Random.Range(0, numOfTracks);
		source.clip = tracks[currentTrack];
		source.Play();
	}

	public void Mute(bool yes)
	{
		source.mute = yes;
	}
}
