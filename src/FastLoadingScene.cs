/*
 * Holds a loading screen between scenes: it hides the top menu and shows a loading popup until it
 * is destroyed. It registers itself as the network manager's current scene handler and drains
 * queued packets every frame; its packet handlers only log the packet type.
 */
using UnityEngine;

public class FastLoadingScene : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        AssignManager.Instance.goPanelTopMenu.GetComponent<UIPanel>().alpha = 0F;
	    NetworkManager.instance._CurrentSceneHandler = this.gameObject;
		PopupManager.Instance.AddLoading();
	}
	
	/// <summary>
	/// Loads whatever scene name CMiddleSceneLoader.nextSceneName holds at call time.
	/// </summary>
	public void loadNextScene(){
		Application.LoadLevel(CMiddleSceneLoader.nextSceneName);
	}
	
	// Update is called once per frame
	void Update () {
		if(NetworkManager.instance) NetworkManager.instance.PopPacket();
	}
	
	void OnDestroy()
	{
		PopupManager.Instance.DeleteLoading();
	}
	
	private void OnPacket( object pck )
	{
		System.Type type = pck.GetType();
		Debug.Log("FastLoadingScene OnPacket ####### " + type.ToString());
	}

	private void OnQuickPacket(object pck)
	{
		System.Type type = pck.GetType();
		Debug.Log("FastLoadingScene OnQuickPacket ####### " + type.ToString());
	}
}
