// Stand-in for the Spine runtime's AnimationState and TrackEntry: tracks, looping and queued animations, and their End and Complete callbacks.
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		/// <summary>
		/// Skeleton data is art, and missing art is blank, so no animation has a length of its own:
		/// each plays this many seconds per loop.
		/// </summary>
		internal const float DefaultDuration = 1f;

		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		/// <summary>
		/// Fires when a track's animation is replaced, gives way to the next queued one, or ends
		/// without looping and with nothing queued.
		/// </summary>
		public event StartEndDelegate End;

		/// <summary>
		/// Fires each time a track's animation reaches its end; loopCount counts the times.
		/// </summary>
		public event CompleteDelegate Complete;

		public float TimeScale = 1f;

		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		/// <summary>
		/// Plays name on the track from its start, replacing what plays there and dropping what
		/// was queued after it.
		/// </summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry(animationName, loop, 0);
			SetCurrent(trackIndex, entry);
			return entry;
		}

		/// <summary>
		/// Queues name after the last animation on the track. delay above 0 counts from the start
		/// of that animation; 0 or less counts from its end.
		/// </summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null) {
				TrackEntry first = new TrackEntry(animationName, loop, 0);
				SetCurrent(trackIndex, first);
				return first;
			}
			while (last.next != null) last = last.next;
			if (delay <= 0) delay += DefaultDuration;
			TrackEntry entry = new TrackEntry(animationName, loop, delay);
			last.next = entry;
			return entry;
		}

		internal void ClearTrack(int trackIndex)
		{
			if (GetCurrent(trackIndex) != null) SetCurrent(trackIndex, null);
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		void SetCurrent(int trackIndex, TrackEntry entry)
		{
			while (tracks.Count <= trackIndex) tracks.Add(null);
			TrackEntry old = tracks[trackIndex];
			tracks[trackIndex] = entry;
			if (old != null && End != null) End(this, trackIndex);
		}

		/// <summary>
		/// Moves every track on by deltaTime seconds (scaled by TimeScale) and fires the callbacks
		/// that the time passed brings.
		/// </summary>
		internal void Update(float deltaTime)
		{
			deltaTime *= TimeScale;
			for (int i = 0; i < tracks.Count; i++) {
				TrackEntry entry = tracks[i];
				if (entry == null) continue;

				float before = entry.time;
				entry.time += deltaTime;
				int loopsBefore = (int)(before / DefaultDuration);
				int loopsNow = (int)(entry.time / DefaultDuration);
				if (loopsNow > loopsBefore && (entry.loop || loopsBefore == 0)) {
					if (Complete != null) Complete(this, i, entry.loop ? loopsNow : 1);
					// A Complete handler may have set another animation here.
					if (tracks[i] != entry) continue;
				}

				TrackEntry next = entry.next;
				if (next != null) {
					if (entry.time >= next.delay) {
						next.time = entry.time - next.delay;
						SetCurrent(i, next);
					}
				} else if (!entry.loop && entry.time >= DefaultDuration) {
					SetCurrent(i, null);
				}
			}
		}
	}

	public class TrackEntry
	{
		internal readonly string animationName;
		internal readonly float delay;
		internal float time;
		internal TrackEntry next;

		public bool loop;
		public bool Loop { get { return loop; } set { loop = value; } }

		internal TrackEntry(string animationName, bool loop, float delay)
		{
			this.animationName = animationName;
			this.loop = loop;
			this.delay = delay;
		}
	}
}
