/*
 * Runs the options panel on a private copy of the six values in SceneManager.Instance.fOption, one
 * slot per eOption. Start copies them in and calls LoadOption to draw the toggles. OnButtons edits
 * the copy as buttons are pressed and applies sound and vibration at once. Confirm calls
 * SaveOption, which writes the copy back to SceneManager and PlayerPrefs and redraws through
 * LoadOption. Until Confirm, SceneManager's values keep their old contents.
 */
using UnityEngine;

public class BCOptionManager : MonoBehaviour
{
    public GameObject[] goTopup;
    public GameObject goTopupSlider;
    public GameObject goTopSet;
    public GameObject[] goSound;
    public GameObject[] goVibration;
    public GameObject[] goShowRank;
    public GameObject[] goMessage;

    public GameObject goTuto;
    public GameObject goLogout;
    public GameObject goConfirm;

    public Transform tOptionPos;
    public GameObject goButtonFunction;

    public GameObject goNonRebuy;
    public GameObject[] goTopButton;

    /// <summary>
    /// Indexed by eOption. For sound and vibration, 1 means on and 0 off; the Auto slot holds the
    /// slider value from 0 to 1.
    /// </summary>
    private float[] fOption = new float[6];
    public enum eOption
    {
        AutoOn = 0,
        Auto = 1,
        Sound = 2,
        Vibration = 3,
        ShowRank = 4,
        Message = 5,
    }

	void Start ()
    {
        // The copy must be filled before LoadOption, which reads fOption to pick the top-up
        // toggle.
        for( int   i  =   0 ;    i  <  fOption.Length ;   i ++ )
        {
            fOption[i] = SceneManager.Instance.fOption[i];
        }

        LoadOption();
	}

    public void OnButtons()
    {
        // Dispatches on the name of the pressed NGUI button, so renaming a button object drops its
        // case without any error. A button named "...On" turns the option off: it stores 0 and
        // shows the second object of its pair. "...Off" does the opposite.
        switch (UIButton.current.name)
        {
            // Turning top-up off keeps the current slider value in the Auto slot and disables the
            // top-up controls.
            case "AutoOn":
                SetChageButton(goTopup[0], goTopup[1], false, true);
                fOption[(int)eOption.AutoOn] = 0;
                float value = goTopupSlider.GetComponent<UISlider>().value;
                fOption[(int)eOption.Auto] = value;
                SetRebuy(goTopSet, false);
                break;
            case "AutoOff":
                SetChageButton(goTopup[0], goTopup[1], true, false);
                fOption[(int)eOption.AutoOn] = 1;
                SetRebuy(goTopSet, true);
                break;
            // The slider and the slot are set together, though SaveOption reads the slider again
            // anyway.
            case "btnMin":
                goTopupSlider.GetComponent<UISlider>().value = 0;
                fOption[(int)eOption.Auto] = 0;
                break;
            case "btnMax":
                goTopupSlider.GetComponent<UISlider>().value = 1;
                fOption[(int)eOption.Auto] = 1;
                break;
            case "SoundOn":
                SetChageButton(goSound[0], goSound[1], false, true);
                fOption[(int)eOption.Sound] = 0;
                AudioManager.Instance.SetVolume(0);
                break;
            case "SoundOff":
                SetChageButton(goSound[0], goSound[1], true, false);
                fOption[(int)eOption.Sound] = 1;
                AudioManager.Instance.SetVolume(1f);
                break;
            case "VibrationOn":
                SetChageButton(goVibration[0], goVibration[1], false, true);
                fOption[(int)eOption.Vibration] = 0;
                AssignManager.Instance.bVibration = false;
                break;
            case "VibrationOff":
                SetChageButton(goVibration[0], goVibration[1], true, false);
                fOption[(int)eOption.Vibration] = 1;
                AssignManager.Instance.bVibration = true;
                break;
            case "ShowRankOn":
                SetChageButton(goShowRank[0], goShowRank[1], false, true);
                fOption[(int)eOption.ShowRank] = 0;
                break;
            case "ShowRankOff":
                SetChageButton(goShowRank[0], goShowRank[1], true, false);
                fOption[(int)eOption.ShowRank] = 1;
                break;
            case "MessageOn":
                SetChageButton(goMessage[0], goMessage[1], false, true);
                fOption[(int)eOption.Message] = 0;
                break;
            case "MessageOff":
                SetChageButton(goMessage[0], goMessage[1], true, false);
                fOption[(int)eOption.Message] = 1;
                break;
            case "Tutorial":
                
                break;
            case "Logout":
                
                // Deletes every PlayerPrefs key, not just the option keys written by SaveOption,
                // before returning to login.
                PlayerPrefs.DeleteAll();
                SceneManager.Instance.SetScene(SceneManager.eScene.Login);
                break;
            case "Confirm":
                SaveOption();

                // In the game and casino lobby scenes the panel just closes. Elsewhere it stays
                // open, and the lobby's button handler receives the top button for the current
                // tab. Tabs other than Buddy, Event and Mission send nothing.
                if (SceneManager.Instance._eSceneState == SceneManager.eScene.BCGame)
                {
                    gameObject.SetActive(false);
                }
				else if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
				{
					gameObject.SetActive(false);
				}
                else
                {

                    switch (LobbyManager.Instance._tempTap)
                    {
                        case LobbyManager.TapState.Buddy:
                            // DontRequireReceiver means nothing is reported if no component
                            // handles OptionMessage.
                            goButtonFunction.SendMessage("OptionMessage", goTopButton[0], SendMessageOptions.DontRequireReceiver);
                            break;
                        case LobbyManager.TapState.Event:
                            goButtonFunction.SendMessage("OptionMessage", goTopButton[1], SendMessageOptions.DontRequireReceiver);
                            break;
                        case LobbyManager.TapState.Mission:
                            goButtonFunction.SendMessage("OptionMessage", goTopButton[2], SendMessageOptions.DontRequireReceiver);
                            break;
                    }

                }

                break;
        }
    }

    /// <summary>
    /// false plays the goTopSet fade forward and disables its min, max and slider children; true
    /// plays the fade in reverse and enables them. Children are matched by name on go but changed
    /// on goTopSet at the same index, so go must have goTopSet's children in the same order. Every
    /// call here passes goTopSet itself.
    /// </summary>
    void SetRebuy(GameObject go, bool bTemp)
    {
        if (!bTemp)
        {
            goTopSet.GetComponent<TweenAlpha>().PlayForward();
        }
        else
        {
            goTopSet.GetComponent<TweenAlpha>().PlayReverse();
        }

        for (int i = 0; i < go.transform.childCount; i++)
        {
            switch (go.transform.GetChild(i).name)
            {
                case "btnMin":
                case "btnMax":
                    goTopSet.transform.GetChild(i).GetComponent<UIButton>().isEnabled = bTemp;
                    break;

                case "Slider":
                    UISlider sli = goTopSet.transform.GetChild(i).GetComponent<UISlider>();
                    sli.enabled = bTemp;
                    break;
            }
        }
    }

    void SaveOption()
    {
        for (int i = 0; i < fOption.Length; i++)
        {
            SceneManager.Instance.fOption[i] = fOption[i];

            switch (i)
            {
                case (int)eOption.AutoOn:
                    PlayerPrefs.SetFloat("autotopup", SceneManager.Instance.fOption[i]);
                    break;

                // The Auto slot is overwritten with the slider's value at save time, so a slider
                // drag is saved even though no case in OnButtons records it.
                case (int)eOption.Auto:
                    float value = goTopupSlider.GetComponent<UISlider>().value;
                    fOption[i] = value;
                    SceneManager.Instance.fOption[i] = value;
                    PlayerPrefs.SetFloat("autotop", value);
                    break;

                case (int)eOption.Sound:
                    PlayerPrefs.SetFloat("sound", SceneManager.Instance.fOption[i]);
                    break;

                case (int)eOption.Vibration:
                    PlayerPrefs.SetFloat("vibration", SceneManager.Instance.fOption[i]);
                    break;

                case (int)eOption.ShowRank:
                    PlayerPrefs.SetFloat("showrank", SceneManager.Instance.fOption[i]);
                    break;

                case (int)eOption.Message:
                    PlayerPrefs.SetFloat("message", SceneManager.Instance.fOption[i]);
                    break;
            }
        }
        // Redraws the toggles from the values just saved.
        LoadOption();
    }

    void LoadOption()
    {
        if (fOption[(int)eOption.AutoOn] == 1)
        {
            SetChageButton(goTopup[0], goTopup[1], true, false);
            SetRebuy(goTopSet, true);
        }
        else
        {
            SetChageButton(goTopup[0], goTopup[1], false, true);
            SetRebuy(goTopSet, false);
        }

        // Reads the slider position from SceneManager's Auto slot, not the local copy; after Start
        // and after SaveOption the two are equal.
        goTopupSlider.GetComponent<UISlider>().value = SceneManager.Instance.fOption[1];
    }

    void SetChageButton(GameObject go1, GameObject go2, bool b1, bool b2)
    {
        go1.SetActive(b1);
        go2.SetActive(b2);
    }
}
