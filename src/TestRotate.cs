/*
 * Spins its transform about the negative Z axis after the on-screen "Spin" button is pressed,
 * slowing each frame until it stops and resets for the next press.
 */
using UnityEngine;
using Holoville.HOTween;

public class TestRotate : MonoBehaviour {
	private Transform myTrans;
	private bool bStart;
	private float fSpeed = 10;

	private void Awake() {
		myTrans = transform;
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!bStart) return;

		// Speed starts at 10 and drops 0.05 per frame, so a spin lasts about 200 frames before the
		// speed is restored and spinning stops.
		if (fSpeed <= 0) {
			fSpeed = 10;
			bStart = false;
			return;
		}

		myTrans.Rotate (new Vector3 (0, 0, -10), fSpeed);

		fSpeed -= 0.05f;
	}

	void OnGUI()
	{
		if(GUI.Button(new Rect(20, 20, 100, 100), "Spin"))
		{
			bStart = true;
		}
	}
}
