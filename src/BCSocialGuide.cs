using UnityEngine;

/// <summary>
/// Social points help popup; its three texts are filled once on start from StringPack.
/// </summary>
public class BCSocialGuide : MonoBehaviour {
    public SysFontText txt1, txt2, txt3;
	// Use this for initialization
	void Start () {
        txt1.Text = StringPack.STRING_SOCIALPOINTGUIDE1_BOARD;
        txt2.Text = StringPack.STRING_SOCIALPOINTGUIDE2_BOARD;
        txt3.Text = StringPack.STRING_SOCIALPOINTGUIDE3_BC;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void closePop()
    {
        // Only hides the popup, so it can be shown again without being rebuilt.
        gameObject.SetActive(false);
    }
}
