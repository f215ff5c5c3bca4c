// Stand-in for the 2D Toolkit (tk2d) sprite animator: plays named clips in time and calls
// AnimationCompleted when a clip that plays once ends. There is no animation library: a clip is
// made on first use with FRAMES frames at FPS; idle clips and the apples' "...AppleLoop" clips loop,
// every other clip plays once. Play() plays the default clip, named defaultClipName or, when that is
// empty, after the object.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public int frameCount;
	public float fps;
	public WrapMode wrapMode;
}

[RequireComponent(typeof(tk2dSprite))]
public class tk2dSpriteAnimator : MonoBehaviour
{
	public const int FRAMES = 60;
	public const float FPS = 30f;

	/// <summary>The clip Play() plays; empty means the clip named after the object.</summary>
	public string defaultClipName = "";

	[System.NonSerialized]
	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	private readonly Dictionary<string, tk2dSpriteAnimationClip> _clips = new Dictionary<string, tk2dSpriteAnimationClip>();
	private tk2dSpriteAnimationClip _clip;
	private float _clipTime;
	private int _frame;
	private bool _playing;
	private bool _paused;

	public tk2dSpriteAnimationClip CurrentClip { get { return _clip; } }
	public int CurrentFrame { get { return _frame; } }
	public bool Playing { get { return _playing; } }
	public bool Paused { get { return _paused; } }

	public bool IsPlaying(string name) { return _playing && _clip != null && _clip.name == name; }

	public void Play() { Play(defaultClipName != "" ? defaultClipName : gameObject.name); }

	public void Play(string name)
	{
		_clip = GetClip(name);
		_clipTime = 0;
		_frame = 0;
		_playing = true;
		_paused = false;
	}

	public void Stop() { _playing = false; }

	public void StopAndResetFrame()
	{
		_playing = false;
		_clipTime = 0;
		_frame = 0;
	}

	public void Pause() { _paused = true; }

	public void Resume() { _paused = false; }

	public void UpdateAnimation(float deltaTime)
	{
		if (!_playing || _paused) return;
		_clipTime += deltaTime;
		int frame = (int)(_clipTime * _clip.fps);
		if (_clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
		{
			_frame = frame % _clip.frameCount;
			return;
		}
		if (frame < _clip.frameCount)
		{
			_frame = frame;
			return;
		}
		_frame = _clip.frameCount - 1;
		_playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, _clip);
	}

	private void Update() { UpdateAnimation(Time.deltaTime); }

	private tk2dSpriteAnimationClip GetClip(string name)
	{
		tk2dSpriteAnimationClip clip;
		if (!_clips.TryGetValue(name, out clip))
		{
			bool loops = name.Contains("Idle") || name.EndsWith("AppleLoop");
			clip = new tk2dSpriteAnimationClip
			{
				name = name,
				frameCount = FRAMES,
				fps = FPS,
				wrapMode = loops ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once
			};
			_clips[name] = clip;
		}
		return clip;
	}
}
