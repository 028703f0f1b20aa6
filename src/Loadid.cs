using UnityEngine;

/// <summary>
/// Pre-fills the login fields from PlayerPrefs; missing keys give empty text. A password kept there
/// by an earlier log-in is dropped from PlayerPrefs once read.
/// </summary>
public class Loadid : MonoBehaviour {
    public UIInput uiId;
    public UIInput uiPw;

    public string sId;
    public string spw;
    

	// Use this for initialization
	void Start () {
        Debug.Log("Loadid: _________" + PlayerPrefs.GetString("id"));

        uiId.value = PlayerPrefs.GetString("id");
        uiPw.value = PlayerPrefs.GetString("pw");
        PlayerPrefs.DeleteKey("pw");
    }
}
