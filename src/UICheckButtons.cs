using UnityEngine;

public class UICheckButtons : MonoBehaviour
{
	/// <summary>
	/// Whether the toggle is currently active.
	/// </summary>

	[SerializeField] protected bool _check_state = false;
	[SerializeField] public GameObject goMark;
	public bool Check 
	{
		get { return _check_state; }
		set { if(_check_state != value) _check_state = value; }
	}

	/// <summary>
	/// Clicking does nothing, and goMark is never changed here.
	/// </summary>
	private void OnClick()
	{
	}       
}
