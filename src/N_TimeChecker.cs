using UnityEngine;

/// <summary>
/// Sends a message to a target once a time has passed (the sit request's 3-second guard, the
/// table list's wait); stop cancels it.
/// </summary>
public class N_TimeChecker : MonoBehaviour {

	private GameObject target;
	private string message;

	public void timeCheckStart(GameObject p_target, float p_time, string p_message)
	{
		stop();

		target = p_target;
		message = p_message;

		Invoke("timeOver", p_time);
	}

	public void stop()
	{
		CancelInvoke("timeOver");
		target = null;
	}

	private void timeOver()
	{
		// Nothing is sent when the target went away meanwhile
		if (target)
			target.SendMessage(message);

		target = null;
	}
}
