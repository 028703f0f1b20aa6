using UnityEngine;
using System.Collections;

/// <summary>
/// The roulette betting clock: counts the betting time down in whole seconds on its label while
/// the ring fills smoothly, and calls back when the time runs out by itself.
/// </summary>
public class RLBetTimer : MonoBehaviour {

	tk2dTextMesh timeLabel;
	tk2dRadialSprite timerCircle;

	// The table's betting time; the ring is full when it has passed.
	public float maxTime;

	ObjectCallBack callBack = null;
	int _timeCount = 0;
	float nowTime;

	void Awake() {
		timeLabel = transform.Find("timeLabel").GetComponent<tk2dTextMesh>();
		timerCircle = transform.Find("timerBg").GetComponent<tk2dRadialSprite>();
	}

	void Start () {
		timeCount = 0;
		timerCircle.Value = 1;
	}

	/// <summary>
	/// The setter also refreshes the label.
	/// </summary>
	public int timeCount {
		set {
			_timeCount = value;
			timeLabel.text = _timeCount.ToString();
			timeLabel.Commit();
		}
		get {
			return _timeCount;
		}
	}

	/// <summary>
	/// Ends betting early; the callback is not called.
	/// </summary>
	public void stopTimer() {
		StopAllCoroutines();
		timeCount = 0;
		timerCircle.Value = 1;
	}

	public void setTimer(byte p_time, ObjectCallBack p_callBack = null) {
		timeCount = p_time;
		nowTime = p_time;
		// A timer joined late starts with the ring partly filled.
		if (maxTime < p_time)
			maxTime = p_time;
		callBack = p_callBack;

		StopAllCoroutines();
		StartCoroutine(circleTimer());
		StartCoroutine(timer());
	}

	IEnumerator circleTimer() {
		while (nowTime > 0) {
			timerCircle.Value = 1 - (nowTime / maxTime);
			nowTime -= Time.deltaTime;
			yield return 0;
		}
		timerCircle.Value = 1;
	}

	IEnumerator timer() {
		while (timeCount > 0) {
			yield return new WaitForSeconds(1);
			timeCount--;
		}
		timeCount = 0;
		if (callBack != null) {
			callBack.Invoke();
		}
	}
}
