/*
 * A single scene-surviving audio source pair is reached through static calls that play one-shot
 * effects and looping music picked by enum. Each enum value is used as an index into the matching
 * serialized list, so list order must match enum order. Awake stores the instance that the static
 * methods use, so one AudioPlayer must have woken before any of them runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioPlayer : MonoBehaviour
{
	public enum FxClip
	{
		Button_1,
		Button_2,
		Button_3,
	}
	public enum MusicLoop
	{
		Ambient_Loop,
		Leaderboard_Loop,
		Title_Loop,
	}

	[SerializeField]
	private List<AudioClip> Clips 			= new List<AudioClip>();
	[SerializeField]
	private List<AudioClip> Music 			= new List<AudioClip>();
	[SerializeField]
	private AudioSource MusicPlayer;
	[SerializeField]
	private AudioSource FXPlayer;

	private static AudioPlayer		_instance;

	private void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(this);
	}
	
	public static void PlayFX(FxClip clip)
	{
		_instance.FXPlayer.PlayOneShot(_instance.Clips[(int)clip]);
	}

	public static void PlayMusic(MusicLoop clip)
	{
		// The track restarts only if nothing is loaded, a clip with another name is loaded, or
		// playback has stopped, so asking again for the current loop does not restart it.
		if(_instance.MusicPlayer.clip == null || _instance.MusicPlayer.clip.name != _instance.Music[(int)clip].name || !_instance.MusicPlayer.isPlaying)
		{
			_instance.MusicPlayer.clip = _instance.Music[(int)clip];
			_instance.MusicPlayer.Play();
		}
	}

	public static void StopMusic()
	{
		_instance.MusicPlayer.Stop();
	}

}
