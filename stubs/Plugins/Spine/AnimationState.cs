// Stand-in for the Spine runtime's AnimationState: tracks of named animations, each lasting
// DURATION seconds (there is no skeleton data). SetAnimation starts one at once, AddAnimation queues
// one after the track's last (delay <= 0: that long after its end; > 0: that long after its start),
// and Complete is raised when an animation that does not loop reaches its end.
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		public const float DURATION = 1f;

		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
		public event CompleteDelegate Complete;

		private class Entry
		{
			public string name;
			public bool loop;
			public float delay;
			public float time;
			public bool completed;
		}

		private readonly Dictionary<int, List<Entry>> _tracks = new Dictionary<int, List<Entry>>();

		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			_tracks[trackIndex] = new List<Entry> { new Entry { name = animationName, loop = loop } };
		}

		public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			List<Entry> track;
			if (!_tracks.TryGetValue(trackIndex, out track) || track.Count == 0)
			{
				SetAnimation(trackIndex, animationName, loop);
				return;
			}
			track.Add(new Entry { name = animationName, loop = loop, delay = delay <= 0 ? DURATION + delay : delay });
		}

		public void ClearTracks() { _tracks.Clear(); }

		internal string CurrentName(int trackIndex)
		{
			List<Entry> track;
			return _tracks.TryGetValue(trackIndex, out track) && track.Count > 0 ? track[0].name : null;
		}

		public void Update(float delta)
		{
			foreach (int index in new List<int>(_tracks.Keys))
			{
				List<Entry> track;
				if (!_tracks.TryGetValue(index, out track) || track.Count == 0) continue;
				Entry current = track[0];
				current.time += delta;
				if (!current.loop && !current.completed && current.time >= DURATION)
				{
					current.completed = true;
					if (Complete != null) Complete(this, index, 1);
				}
				if (track.Count > 1 && current.time >= track[1].delay)
				{
					track[1].time = current.time - track[1].delay;
					track.RemoveAt(0);
				}
			}
		}
	}
}
