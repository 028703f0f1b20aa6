// Stand-in for spine-unity's SkeletonAnimation: a component that plays named animations on its AnimationState each frame; draws nothing.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public bool loop;
		public float timeScale = 1f;

		// Built by Initialize, not copied by Instantiate.
		[System.NonSerialized] public Skeleton skeleton;
		[System.NonSerialized] public AnimationState state;

		[SerializeField]
		string _animationName;

		/// <summary>
		/// What plays on track 0. Setting a name that is not playing there starts it with loop;
		/// setting null or empty stops the track.
		/// </summary>
		public string AnimationName {
			get {
				if (state == null) return _animationName;
				TrackEntry entry = state.GetCurrent(0);
				return entry == null ? null : entry.animationName;
			}
			set {
				_animationName = value;
				if (state == null) return;
				TrackEntry entry = state.GetCurrent(0);
				if (entry != null && entry.animationName == value) return;
				if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
				else state.SetAnimation(0, value, loop);
			}
		}

		void Awake()
		{
			Initialize(false);
		}

		/// <summary>
		/// Builds a new skeleton and AnimationState (dropping the old one's handlers) and starts
		/// AnimationName from its start.
		/// </summary>
		public void Reset()
		{
			Initialize(true);
		}

		public void Initialize(bool overwrite)
		{
			if (state != null && !overwrite) return;
			skeleton = new Skeleton();
			state = new AnimationState();
			if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
		}

		void Update()
		{
			if (state == null) return;
			state.Update(Time.deltaTime * timeScale);
		}
	}
}
