/*
 * Fills a three-line guide popup from StringPack on start, taking a different third line when the
 * current scene is BCGame, and hides itself through closePop.
 */
using UnityEngine;

public class N_SocialGuide : MonoBehaviour {
    public N_SysFontText txt1;
    public N_SysFontText txt2;
    public N_SysFontText txt3;

	// Use this for initialization
	void Start () {
        if(SceneManager.Instance._eSceneState == SceneManager.eScene.BCGame)
        {
            txt1.Text = StringPack.STRING_SOCIALPOINTGUIDE1;
            txt2.Text = StringPack.STRING_SOCIALPOINTGUIDE2;
            txt3.Text = StringPack.STRING_SOCIALPOINTGUIDE3_BC;
        }
        else
        {
            txt1.Text = StringPack.STRING_SOCIALPOINTGUIDE1;
            txt2.Text = StringPack.STRING_SOCIALPOINTGUIDE2;
            txt3.Text = StringPack.STRING_SOCIALPOINTGUIDE3;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Deactivates the popup rather than destroying it.
    /// </summary>
    public void closePop()
    {
        this.gameObject.SetActive(false);
    }
}
