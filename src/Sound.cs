/*
 * Singleton that keeps every clip from the Audio/Music and Audio/FX resource folders in one
 * name-keyed cache. Its static methods play one-shot effects, looped effects and music tracks
 * through three serialized AudioSources. Every static member goes through _instance, so an Awake
 * must have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sound : MonoBehaviour
{
	#region Variables
    private Dictionary<string, AudioClip> Cache = new Dictionary<string, AudioClip>();

    [SerializeField]
    private AudioSource Wind;

    [SerializeField]
    private AudioSource MusicPlayer;

    [SerializeField]
    private AudioSource OneShotPlayer;

    private Music _currentLoop;

    private static Sound _instance;

    private float _pitch = 1;

    private bool _musicEnabled = true;
    private bool _fxEnabled = true;

    #endregion

    #region Preloader

    // Use this for initialization
	void Awake () 
	{           
        _instance = this;

        PreloadSounds();
	}

    private void PreloadSounds()
    {                        
        foreach (AudioClip item in Resources.LoadAll<AudioClip>("Audio/Music"))
        {
            // Both folders share one cache, so a music and an FX clip with the same name make Add
            // throw.
            _instance.Cache.Add(item.name, item);
        }

        foreach (AudioClip item in Resources.LoadAll<AudioClip>("Audio/FX"))
        {
            _instance.Cache.Add(item.name, item);
        }
    }

    public static AudioClip GetSound(string file)
    {
        if (!_instance.Cache.ContainsKey(file))
            Debug.LogError(file + " does not exist!");

        // A missing name is logged, and then the indexer still throws KeyNotFoundException.
        return _instance.Cache[file];
    }
    #endregion

    #region FX

    public static void PlayFX(FX clip, float volume=1, bool force=false)
    {    
        // While effects are disabled, a call with force set to true still plays.
        if (!_instance._fxEnabled && !force) return;

        // The FX enum name is the cache key, so each FX value needs a clip of exactly that name.
        _instance.OneShotPlayer.PlayOneShot(Sound.GetSound(clip.ToString()), volume);   
    }

    public static void PlayFromFX(FX[] clips, float volume=1)
    {    
       // The int overload of Random.Range excludes its upper bound, so with 3 clips the index is
       // 0, 1 or 2. An empty array fails on the indexing.
       PlayFX(clips[Random.Range(0, clips.Length)], volume);             
    }

    public static void PlayLoopedFX(FX clip, float volume, int loops, float intervalTime)
    {
        // LoopFX runs on a temporary Coroutiner object, so the loop continues even when no Sound
        // method is running.
        Coroutiner.StartCoroutine(LoopFX(clip, volume, loops, intervalTime));
    }

    #endregion

    #region Music

    public static void PlayMusic(Music track, World currentWorld, bool force=false)
    {           
        // The track restarts only if it differs from the current one, if the player is slowed
        // below pitch 1, or if force is set. Otherwise the same loop carries on.
        if (track != _instance._currentLoop || _instance.MusicPlayer.pitch < 1 || force)
	    {
            _instance._currentLoop = track;

            // The clip name joins the world and the track with an underscore.
            var clip = Sound.GetSound(currentWorld + "_" + track);
            // Every track loops except Transition.
            _instance.MusicPlayer.loop = (track != Music.Transition);
            _instance.MusicPlayer.clip = clip;
	        _instance.MusicPlayer.Play();
	    }

        // Pitch returns to 1 whether or not the track restarted. The _pitch field behind
        // MusicPitch is left unchanged.
        _instance.MusicPlayer.pitch = 1;
    }

    public static void PlayMusic(Music track, bool restart=false)
    {      
        _instance._currentLoop = track;
        // This overload always restarts, uses the bare track name as the key and leaves the loop
        // flag as it was.
        _instance.MusicPlayer.clip = Sound.GetSound(track.ToString());

        _instance.MusicPlayer.Play();

        _instance.MusicPlayer.pitch = 1;
    }

    public static bool MusicEnabled
    {
        get { return _instance._musicEnabled; }
        set 
        { 
            _instance._musicEnabled = value; 

            // Muting only sets the music and wind volumes to 0. Playback continues, so turning
            // music back on resumes it at full volume.
            float vol = (value) ? 1 : 0;
            _instance.MusicPlayer.volume = vol;
            _instance.Wind.volume        = vol;
        }
    }

    public static bool FXEnabled
    {
        get { return _instance._fxEnabled; }
        set 
        { 
            _instance._fxEnabled = value;

            // Disabling effects cuts off any one-shot that is still sounding.
            if (!value) _instance.OneShotPlayer.Stop(); 
        }
    }
    
    public static void StopAllMusic()
    {      
        _instance.MusicPlayer.Stop();
    }

    public static float MusicTime
    {
        get { return _instance.MusicPlayer.time; }
    }

    public static float MusicPitch
    {
        get{ return _instance._pitch; }
        set 
        {
            _instance._pitch = value;
           
            _instance.MusicPlayer.pitch = _instance._pitch;
        }
    }

    #endregion 
    
    private static IEnumerator LoopFX(FX clip, float volume, int loops, float intervalTime)
    {
        int i = 0;
        // Each pass goes through PlayFX, so effects disabled partway through silence the remaining
        // passes. If loops is 0 or less, nothing plays.
        while (i < loops)
        {
            Sound.PlayFX(clip, volume);
            yield return new WaitForSeconds(intervalTime);

            i++;
        }
    }
}
