using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton kept across scenes, with music and effects on separate AudioSources.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager soundManager; //static instance of SoundManager
    
    public AudioClip mainMenuMusic, gamePlayMusic, cutSceneMusic, buttonSound, levelCompleteSound, levelFailSound, itemCollectSound, itemDropSound;  //to hold the music cilp of the game
    public AudioClip typingSound;  //to hold the music cilp of the game
    public AudioClip lockBreakSound;  //to hold the music cilp of the game

    public AudioSource musicAudioSource, soundAudioSource;

    private float musicVol, soundVol;
    private bool isMusicON, isSoundON;

    /// <summary>
    /// Unity creates MonoBehaviours itself, so the constructor is never called directly.
    /// </summary>
    private SoundManager()
    {
    }

	//instance of SoundManager
	public static SoundManager Instance{
		get{
			return soundManager;
		}
	}

	//Awake is called when the script object is initialised
	void Awake ()
    {
        // The first instance is kept, and any copy from a reloaded scene destroys itself.
        if (soundManager == null)
            soundManager = this; //if instance is null the point the instance to this script object
        else if (soundManager != this)
            Destroy(gameObject); //else destroy this object

        DontDestroyOnLoad(gameObject);  //don't destroy this object even when the scene changes
    }

	void Start()
	{
        // Volumes and on/off states start on at every launch; nothing here saves them.
        musicVol = 1;
        soundVol = 1;
        isMusicON = true;
        isSoundON = true;

        PlayMusic(0);
    }

    /// <summary>
    /// 0 is menu music, 1 gameplay and 2 cutscene; any other ID replays the current clip. Cases 0
    /// to 2 unmute music that PlaySound 1 or 2 muted.
    /// </summary>
    public void PlayMusic(int musicID)
    {
        switch(musicID)
        {
            case 0:
                musicAudioSource.clip = mainMenuMusic;
                musicAudioSource.mute = false;
                musicAudioSource.volume = musicVol;
                break;
            case 1:
                musicAudioSource.clip = gamePlayMusic;
                musicAudioSource.mute = false;
                musicAudioSource.volume = musicVol;
                break;
            case 2:
            musicAudioSource.clip = cutSceneMusic;
                musicAudioSource.mute = false;
                musicAudioSource.volume = musicVol;
                break;
        }

		// Play restarts from the beginning even when the clip has not changed.
		musicAudioSource.Play ();
	}

	//Use this method to play sound once-Play sound button is clicked
	public void PlaySound(int soundID)
	{
		//Start the Coroutine- Audio play then return immediately
        switch (soundID)
        {
            // 0 button, 1 fail, 2 complete, 3 collect, 4 drop, 5 typing, 6 lock break. Unknown IDs
            // play nothing.
            case 0:
                StartCoroutine(PlaySoundWithDelay(buttonSound, 0.0f, 1, soundVol));
                break;
            case 1:
                // Music stays muted until the next PlayMusic call.
                musicAudioSource.mute = true;
                StartCoroutine(PlaySoundWithDelay(levelFailSound, 0.0f, 1, soundVol));
                break;
            case 2:
                musicAudioSource.mute = true;
                StartCoroutine(PlaySoundWithDelay(levelCompleteSound, 0.0f, 1, soundVol));
                break;
            case 3:
                StartCoroutine(PlaySoundWithDelay(itemCollectSound, 0.0f, 1, soundVol));
                break;
            case 4:
                StartCoroutine(PlaySoundWithDelay(itemDropSound, 0.0f, 1, soundVol));
                break;
            case 5:
                StartCoroutine(PlaySoundWithDelay(typingSound, 0.0f, 1, soundVol));
                break;
            case 6:
                StartCoroutine(PlaySoundWithDelay(lockBreakSound, 0.0f, 1, soundVol));
                break;
        }
		
	}

	//Use this method to play sound once-Play sound button is clicked
	IEnumerator PlaySoundWithDelay(AudioClip pAudioClip, float delay, float pitch, float vol)
	{	
        yield return new WaitForSeconds (delay); //wait for delay in secs
        soundAudioSource.clip = pAudioClip; //asign new sound as clip
        soundAudioSource.pitch = pitch;
        soundAudioSource.volume = vol;

		soundAudioSource.Play (); //play new sound

		yield break;
	}

	/// <summary>
	/// Returns the new state: 0 for off, 1 for on.
	/// </summary>
	public int ToggleMusicVolum()
	{
        if (musicVol > 0)
        {
            musicVol = 0;
            isMusicON = false;
            musicAudioSource.volume = musicVol;
            return (int)musicVol;
        }
        else
        {
            musicVol = 1;
            isMusicON = true;
            musicAudioSource.volume = musicVol;
            return 1;
        }
    }

	/// <summary>
	/// Also changes the volume of the sound playing now, and later sounds use soundVol.
	/// </summary>
	public int ToggleSoundVolum()
	{
        if (soundVol > 0)
        {
            soundVol = 0;
            isSoundON = false;
        }
        else
        {
            soundVol = 1;
            isSoundON = true;
        }

        soundAudioSource.volume = soundVol;
        return (int)soundVol;
    }

    public bool isSoundOnOff()
    {
        return isSoundON;
    }

    public bool isMusicOnOff()
    { 
		return isMusicON;
	}
}
