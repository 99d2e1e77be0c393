/*
 * Persistent audio player shared through a static instance. A single AudioSource plays the looping
 * game theme and also layers one-shot menu and in-game effects over it. Music playback is gated by
 * PersistentManager.MUSIC_ENABLED and effects by SOUND_ENABLED.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public	enum MenuSoundType {WHIP = 0};

	/// <summary>
	/// Set in Awake and null before that. If a second MusicManager wakes up, it replaces this
	/// reference.
	/// </summary>
	private static MusicManager instance;

	private	AudioSource	audioSource;

	public	AudioClip	whip;
	public	AudioClip	gameTheme;

	public static MusicManager GetInstance()
	{
		return instance;
	}

	void Awake ()
	{
		// DontDestroyOnLoad keeps this object and its AudioSource alive across scene loads.
		DontDestroyOnLoad (gameObject);
		instance 		= this;
		audioSource 	= GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// With onlySetup true, the source is prepared without being started. A clip already set and
	/// named game_theme is started only when it is not playing, so repeated calls do not restart
	/// it. A clip with any other name is left untouched. With no clip, gameTheme is assigned and
	/// set to loop.
	/// </summary>
	public void PlayMusic(bool onlySetup)
	{
		AudioClip clip = audioSource.clip;
		if (clip != null) 
		{
			if (clip.name == "game_theme") 
			{
				if(!audioSource.isPlaying)
				{
					audioSource.loop = true;
					if (PersistentManager.MUSIC_ENABLED && !onlySetup) {
						audioSource.Play();
					}
				}
			}
		} else {
			audioSource.clip = gameTheme;
			audioSource.loop = true;
			if (PersistentManager.MUSIC_ENABLED && !onlySetup) {
				audioSource.Play();
			}
		}
	}
	
	public void StopMusic()
	{
		if(audioSource.isPlaying)
		{
			audioSource.Stop();
		}
	}
	
	public void PauseMusic()
	{
		if(audioSource.isPlaying)
		{
			audioSource.Pause();
		}
	}
	
	public void ResumeMusic()
	{
		if(!audioSource.isPlaying)
		{
			if(PersistentManager.MUSIC_ENABLED)
			{
				audioSource.Play();
			}
		}
	}
	
	/// <summary>
	/// WHIP is the only handled value. Any other value leaves the clip null, which is logged and
	/// skipped.
	/// </summary>
	public void PlayMenuSound(MenuSoundType soundType, float volume = 1f)
	{
		if(!PersistentManager.SOUND_ENABLED)
			return;

		AudioClip audioClip = null;
		if (soundType == MenuSoundType.WHIP) {
			audioClip = whip; 
		}
		
		if(audioClip == null)
		{
			Debug.Log("["+soundType +"] clip is null - wont play !!");
			return;
		}
		
		audioSource.PlayOneShot(audioClip, volume);
	}
	
	/// <summary>
	/// Clips whose name starts with clank always play at 0.5, overriding volume. PlayOneShot mixes
	/// the effect over whatever the source is already playing.
	/// </summary>
	public void PlayIngameSound(AudioClip audioClip,float volume)
	{
		if(!PersistentManager.SOUND_ENABLED)
			return;

		if(audioClip.name.StartsWith("clank"))
		{
			volume = 0.5f;
		}
		audioSource.PlayOneShot(audioClip,volume);
	}
	
	// Use this for initialization
	void Start () {
		PlayMusic(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
