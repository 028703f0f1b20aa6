/*
 * Counts frame time and deactivates obj each time fActiveTime seconds have built up, then restarts
 * the count.
 */
using UnityEngine;

public class DerbyActiveTimer : MonoBehaviour
{
	public float fActiveTime = 0.9f;

	private float fCurrentTime;

	public GameObject obj;

	public DerbyActiveTimer()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.fCurrentTime += Time.deltaTime;
		if (this.fCurrentTime >= this.fActiveTime)
		{
			// Any time beyond fActiveTime is dropped, not carried into the next count.
			this.fCurrentTime = 0f;
			this.obj.SetActive(false);
		}
	}
}
