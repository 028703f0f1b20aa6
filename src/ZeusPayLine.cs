using UnityEngine;
using System.Collections;

/// <summary>
/// One pay line's Spine animation; its clip name is the line id plus one.
/// </summary>
public class ZeusPayLine : MonoBehaviour {

	private int _payLineId;

	private Spine.Unity.SkeletonAnimation ani;
	private string aniName;

	public int payLineId {
		get{ 
			return _payLineId;
		}set{
			_payLineId = value;
			// Id 0 plays clip "1".
			int nTmp = _payLineId + 1;
			aniName = nTmp.ToString();
		}
	}

	// Use this for initialization
	void Awake () {
		ani = GetComponent<Spine.Unity.SkeletonAnimation>();
	}

	void Start () {
		// Start uses the scene's default clip only when payLineId has not set a name before Start
		// runs.
		if (string.IsNullOrEmpty(aniName)) {
			aniName = ani.AnimationName;
		}
	}

	// Update is called once per frame
	void Update () {
	}

	void OnEnable () {
	}

	public void showNomalAni() {
		ani.AnimationName = aniName;
		ani.loop = true;
		ani.timeScale = 1.5f;
		ani.Reset ();
	}

	private IEnumerator hideInterval(float p_time) {
		yield return new WaitForSeconds (p_time);
		gameObject.SetActive (false);
	}

	public void showArrAni() {
		// Stops a pending hide so a reshown line is not turned off.
		StopCoroutine ("hideInterval");
		ani.AnimationName = aniName;
		ani.loop = true;
		ani.timeScale = 1.5f;                               // - m case
		ani.Reset ();
	}

	/// <summary>
	/// Spine completion handler: slows a line whose clip differs from aniName to a looping aniName
	/// clip.
	/// </summary>
	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		if (ani.AnimationName == aniName) {                     // 시작지점에 표시된 라인을 표시되는 상황
			return;
		}
		ani.AnimationName = aniName;
		ani.loop = true;
		ani.timeScale = 0.5f;               // - m case
		ani.Reset ();
	}

	public void showPayLine() {
		ani.AnimationName = aniName;
		ani.loop = false;
		ani.Reset ();
	}
}
