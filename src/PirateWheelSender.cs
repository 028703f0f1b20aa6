using UnityEngine;

public class PirateWheelSender : MonoBehaviour {
	tk2dUIItem uiItem;

	public PirateWheel pirateWheel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the handler from stacking across
	/// re-enables.
	/// </summary>
	void OnEnable()
	{
		uiItem = GetComponent<tk2dUIItem>();
		if(uiItem)
		{
			uiItem.OnUp += ButtonUp;
		}
	}
	
	void OnDisable()
	{
		uiItem = GetComponent<tk2dUIItem>();
		if(uiItem)
		{
			uiItem.OnUp -= ButtonUp;
		}
	}
	void ButtonUp()
	{
		// pirateWheel must be assigned in the inspector.
		pirateWheel.rollStart();
	}
}
