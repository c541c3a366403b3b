using System;
using UnityEngine;

public class MusicScript : MonoBehaviour
{
    public static MusicScript Instance
    {
        get { return instance; }
    }

    public static float musicVolume = 0.6f;
    public static float soundVolume = 0.6f;
    
    public static float musicMaxVolume = 0.6f;
    public static float soundMaxVolume = 0.6f;
    
    
    private static MusicScript instance = null;

    private Transform target;
    
    private bool jestPlayer = false;

    private AudioSource _audioSource;
    public AudioSource efxSource;

    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;
    

    
    public void playSingle(AudioClip clip)
    {
        efxSource.clip = clip;
        efxSource.Play();
    }

    /// <summary>
    /// Copies the static volumes every frame, so changing musicVolume or soundVolume takes effect
    /// without holding a reference. Both AudioSources must be present.
    /// </summary>
    void Update ()
    {
        efxSource.volume = soundVolume;
        _audioSource.volume = musicVolume;
    }

    /// <summary>
    /// An empty clips array fails, because Range(0, 0) returns 0 and clips[0] is out of range. The
    /// pitch set here stays on efxSource for later playSingle calls.
    /// </summary>
    public void RandomizeSfx (params AudioClip[] clips)
    {
        //Generate a random number between 0 and the length of our array of clips passed in.
        int randomIndex = UnityEngine.Random.Range(0, clips.Length);
		
        //Choose a random pitch to play back our clip at between our high and low pitch ranges.
        float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);
		
        //Set the pitch of the audio source to the randomly chosen pitch.
        efxSource.pitch = randomPitch;
		
        //Set the clip to the clip at our randomly chosen index.
        efxSource.clip = clips[randomIndex];
		
        //Play the clip.
        efxSource.Play();
    }

    /// <summary>
    /// Keeps the first instance for the whole session. A copy loaded with a later scene destroys
    /// its own object and returns before taking any AudioSource.
    /// </summary>
    void Awake ()
    {
        if (instance != null && instance != this)
        {
            Destroy (this.gameObject);
            return;
        } 
        else 
        {
            instance = this;
        }
		
        _audioSource = GetComponent<AudioSource> ();
        DontDestroyOnLoad (this.gameObject);
    }
}
