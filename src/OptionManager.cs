/*
 * Options popup that keeps a working copy of the eight shared option values, shows them as paired
 * on/off button objects, and applies them to audio, vibration and push notifications. onShow
 * copies the values from SceneManager, and LoadOption then sets the visuals and side effects. Each
 * press goes through OnButtons, which dispatches on the pressed item's name and always ends with
 * SaveOption, which writes the copy back to SceneManager and PlayerPrefs. Slot 5 is the
 * notification master switch and slots 6 and 7 are its system and friend sub-switches, whose
 * values are also queued to the "/Push" server endpoint.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionManager : CPopupBase
{
    private static Dictionary<string, int> dlg = null;

    /// <summary>
    /// In each pair, index 0 is active when the option's value is 1 and index 1 when it is 0,
    /// following the SetChageButton calls in LoadOption.
    /// </summary>
    public GameObject[] goSound;
    public GameObject[] goBgm;
    public GameObject[] goVibration;
    /// <summary>
    /// Six objects forming three pairs: 0/1 for the notification master (slot 5), 2/3 for system
    /// (slot 6) and 4/5 for friend (slot 7).
    /// </summary>
    public GameObject[] goGcm;
    public GameObject[] goLogout;

    /// <summary>
    /// Slots follow SaveOption's key order: sound, bgm, vibration, tutorial, facebookacc, gcm,
    /// system, friend. 1 means on and 0 means off. Its length drives the loops in onShow and
    /// SaveOption, so SceneManager.Instance.fOption and the key array must have at least as many
    /// entries.
    /// </summary>
    float[] fOption = new float[8];

    public Transform myTrans;
    public GameObject[] goActiveByAccount;

    protected override void onShow()
    {
        myTrans = this.transform;

        Debug.Log("OptionManager Start");

        for (int i = 0; i < fOption.Length; i++)
        {
            // Only the local copy is changed until SaveOption runs, so SceneManager keeps the old
            // values between a change and the save.
            fOption[i] = SceneManager.Instance.fOption[i];
            Debug.Log("fOption i:" + i + " value:" + fOption[i]);
        }

        // Must follow the copy loop, because LoadOption reads only the local fOption.
        LoadOption();

        // Add MPlus ID
        if (string.IsNullOrEmpty(GlobalData.g_MemorikiID))
        {
            // With no ID, the label is hidden rather than showing an empty value.
            transform.Find("window/LblMPlusID").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("window/LblMPlusID").gameObject.GetComponent<SysFontText>().Text =
                string.Format("{0} : {1}", StringPack.STRING_LANMEMEX_ID, GlobalData.g_MemorikiID);
        }

        if (string.IsNullOrEmpty(GlobalData.g_UserID))
        {
            transform.Find("window/LblUserID").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("window/LblUserID").gameObject.GetComponent<SysFontText>().Text =
                string.Format("{0} : {1}", StringPack.STRING_USER_ID, GlobalData.g_UserID);
        }

        // Index 0 is for guests and 1 for account users. Only the matching object is activated;
        // the other is left as it was.
        goActiveByAccount[LobbyManager.Instance.bGuest ? 0 : 1].SetActive(true);

        base.onShow();
    }

    public void OnClose()
    {
        Close();
    }

    /// <summary>
    /// Each button name describes the state currently shown, so pressing it switches to the
    /// opposite. For example, "SoundOn" stores 0 and mutes. Names that match no case still fall
    /// through to SaveOption.
    /// </summary>
    public void OnButtons(tk2dUIItem p_item)
    {
        switch (p_item.name)
        {
            case "SoundOn":
                SetChageButton(goSound[0], goSound[1], false, true);
                fOption[0] = 0;
                AudioManager.Instance.SetVolume(0);
                break;
            case "SoundOff":
                SetChageButton(goSound[0], goSound[1], true, false);
                fOption[0] = 1;
                AudioManager.Instance.SetVolume(1);
                break;
            case "BGMOn":
                SetChageButton(goBgm[0], goBgm[1], false, true);
                fOption[1] = 0;
                // The BGM source volume is set directly in addition to the SetBgmVolume call.
                AudioManager.Instance._bgmSource.volume = 0;
                AudioManager.Instance.SetBgmVolume(0);
                break;
            case "BGMOff":
                SetChageButton(goBgm[0], goBgm[1], true, false);
                fOption[1] = 1;
                AudioManager.Instance._bgmSource.volume = 1;
                AudioManager.Instance.SetBgmVolume(1);
                break;
            case "VibrationOn":
                SetChageButton(goVibration[0], goVibration[1], false, true);
                fOption[2] = 0;
                AssignManager.Instance.bVibration = false;
                break;
            case "VibrationOff":
                SetChageButton(goVibration[0], goVibration[1], true, false);
                fOption[2] = 1;
                AssignManager.Instance.bVibration = true;
                break;
            case "TutoView":
                Debug.Log("Robin Tutorial View Click~!");
                OnClose();
                PopupManager.Instance.CreateGameGuidePopup();
                break;
            case "Facebook Login":
                {
                    Debug.Log("Robin Facebook Login Button Click~!");
                    PopupManager.Instance.ShowGotoFaceBook(null);
                }
                break;
            case "Facebook Logout":
                {
                    Debug.Log("Robin Facebook Logout Button Click~!");

                    // Evvinia 로그아웃
                    AndroidManager.Instance.evviniaLogout();

                    // The Facebook logout comes after the separate AndroidManager logout. Login
                    // then falls back to device type 1 and the stored LoginType key is removed.
                    Facebook.Unity.FB.LogOut();

                    // Device 로그인으로 변경
                    N_GData.instance.LoginType = 1;
                    PlayerPrefs.DeleteKey("LoginType");
                    N_GData.instance.reviewConditionBoughtMoney = 0L;
                    N_GData.instance.reviewConditionBonusMoney = 0L;
                    N_GData.instance.reviewConditionFirstMoney = 0L;


                    // Which connection is dropped depends on the current scene: the lobby
                    // connection in CasinoLobby, otherwise the game connection.
                    if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
                        NetworkManager.instance.DisconnectFromLobby();
                    else
                        NetworkManager.instance.DisconnectFromGame();
                    AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().InitProfile();

                    // Global data is reset before switching to the Login scene.
                    GlobalData.InitData();
                    SceneManager.Instance.SetScene(SceneManager.eScene.Login);

                    // isForceClose is set before OnClose here and in the help desk and device
                    // switch cases. SaveOption still runs after the popup closes.
                    isForceClose = true;
                    OnClose();
                }
                break;
            case "AllNotificationOn":
                {
                    allNotiOff();
                    Debug.Log("Robin Gcm Button On~!");

                }
                break;
            case "AllNotificationOff":
                {
                    allNotiOn();
                    Debug.Log("Robin Gcm Button Off~!");

                }
                break;
            case "SystemOn":
                {
                    // Turning system off while friend is already 0 would leave both sub-switches
                    // off, so allNotiOff is used instead, which also turns off the master switch.
                    // Otherwise only the system pair changes and local notifications are released.
                    if (fOption[7] == 0)
                    {
                        allNotiOff();
                    }
                    else
                    {

                        SetChageButton(goGcm[2], goGcm[3], false, true);
                        fOption[6] = 0;
                        SavePushSettingsToAPIServer();
                        AndroidManager.Instance.ReleaseLocalNotification();
                    }
                }
                break;
            case "SystemOff":
                {
                    // Turning system on while the master is off first re-enables notifications and
                    // the master pair. Re-enabling system also calls SetDailyBonus.
                    if (fOption[5] == 0)
                    {
                        AndroidManager.Instance.setNotiActive(true);
                        SetChageButton(goGcm[0], goGcm[1], true, false);
                        fOption[5] = 1;
                    }
                    SetChageButton(goGcm[2], goGcm[3], true, false);
                    fOption[6] = 1;
                    SavePushSettingsToAPIServer();
                    AndroidManager.Instance.SetDailyBonus();
                }
                break;
            case "FriendOn":
                {
                    // Mirrors SystemOn: if system (slot 6) is already 0, turning friend off
                    // switches everything off.
                    if (fOption[6] == 0)
                    {
                        allNotiOff();
                    }
                    else
                    {
                        SetChageButton(goGcm[4], goGcm[5], false, true);
                        fOption[7] = 0;
                        SavePushSettingsToAPIServer();
                    }
                }
                break;
            case "FriendOff":
                {
                    // Mirrors SystemOff, but without SetDailyBonus.
                    if (fOption[5] == 0)
                    {
                        AndroidManager.Instance.setNotiActive(true);
                        SetChageButton(goGcm[0], goGcm[1], true, false);
                        fOption[5] = 1;
                    }
                    SetChageButton(goGcm[4], goGcm[5], true, false);
                    fOption[7] = 1;
                    SavePushSettingsToAPIServer();
                }
                break;
            case "BtnHelpDesk":
                {
                    Debug.Log("OnButtons : Help Desk");
                    isForceClose = true;
                    OnClose();

                    PopupManager.Instance.ShowHelpDesk();
                }
                break;
            case "DeviceSwitch":
                {
                    Debug.Log("OnButtons : Device Switch");
                    isForceClose = true;
                    OnClose();

                    CPopupManager.Instance.ShowDeviceSwitchingCreateCode();
                }
                break;
        }

        // Runs after every press, so a single toggle is persisted at once.
        Debug.Log("___________________________OnButtons");
        SaveOption();
    }


    /// <summary>
    /// Sets all three pairs and slots 5 to 7 to off, sends system=0 and friends=0 to the server,
    /// releases local notifications, and disables notifications on the device.
    /// </summary>
    void allNotiOff()
    {
        Debug.Log("allNotiOff");
        SetChageButton(goGcm[0], goGcm[1], false, true);
        SetChageButton(goGcm[2], goGcm[3], false, true);
        SetChageButton(goGcm[4], goGcm[5], false, true);
        fOption[5] = 0;
        fOption[6] = 0;
        fOption[7] = 0;
        SavePushSettingsToAPIServer();

        AndroidManager.Instance.ReleaseLocalNotification();
        AndroidManager.Instance.setNotiActive(false);

    }

    /// <summary>
    /// Turns on all three pairs and slots, sends 1/1 to the server, and enables notifications.
    /// Unlike the SystemOff case, it does not call SetDailyBonus.
    /// </summary>
    void allNotiOn()
    {
        SetChageButton(goGcm[0], goGcm[1], true, false);
        SetChageButton(goGcm[2], goGcm[3], true, false);
        SetChageButton(goGcm[4], goGcm[5], true, false);
        fOption[5] = 1;
        fOption[6] = 1;
        fOption[7] = 1;
        SavePushSettingsToAPIServer();
        AndroidManager.Instance.setNotiActive(true);
    }

    /// <summary>
    /// Enqueues a POST-style request to "/Push". The callback returns false without adding
    /// parameters when USN is 0 or the login token is empty. Otherwise it sends slots 6 and 7 cast
    /// to int, reading fOption at the moment the callback runs.
    /// </summary>
    private void SavePushSettingsToAPIServer()
    {
        AndroidManager.Instance.mgasclient.Enq(
            MGASClient.MGASElement.Create()
            .SetController("/Push")
            .SetParam(new MGASClient.MGASSetParam(el =>
            {
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                {
                    // 로그인 전!!!!!
                    // 유효한 계정이 아닙니다.
                    return false;
                }

                el
                .AddBodyParam("usn", GlobalData.g_iUSN)
                .AddBodyParam("login_token", GlobalData.g_strLoginToken)
                .AddBodyParam("system", (int)fOption[6])
                .AddBodyParam("friends", (int)fOption[7]);

                return true;
            }))
        );
    }

    void SaveOption()
    {
        // Keys are indexed by slot, so their order must match fOption. For example, slot 6 is
        // saved under "system".
        string[] option = { "sound", "bgm", "vibration", "tutorial", "facebookacc", "gcm", "system", "friend" };
        for (int i = 0; i < fOption.Length; i++)
        {
            SceneManager.Instance.fOption[i] = fOption[i];
            PlayerPrefs.SetFloat(option[i], fOption[i]);
        }
    }

    /// <summary>
    /// Rebuilds the visual state and re-applies the audio and vibration settings from fOption.
    /// Notification objects are only activated here, never deactivated, so a pair's other object
    /// keeps whatever active state it already had.
    /// </summary>
    void LoadOption()
    {
        //로드
        Debug.Log("__________________________LoadOption");
        if (fOption[0] == 1)
        {
            SetChageButton(goSound[0], goSound[1], true, false);
            AudioManager.Instance.SetVolume(1);
        }
        else
        {
            SetChageButton(goSound[0], goSound[1], false, true);
            AudioManager.Instance.SetVolume(0);
        }

        if (fOption[1] == 1)
        {
            SetChageButton(goBgm[0], goBgm[1], true, false);
            AudioManager.Instance.SetBgmVolume(1);
        }
        else
        {
            SetChageButton(goBgm[0], goBgm[1], false, true);
            AudioManager.Instance.SetBgmVolume(0);
        }

        if (fOption[2] == 1)
        {
            SetChageButton(goVibration[0], goVibration[1], true, false);
            AssignManager.Instance.bVibration = true;
        }
        else
        {
            SetChageButton(goVibration[0], goVibration[1], false, true);
            AssignManager.Instance.bVibration = false;
        }

        // When isAlram() is true, the master pair shows on and each sub-switch follows its saved
        // value. If both sub-switches are 0, allNotiOff turns the master off too and sends a
        // server request even while loading.
        if (AndroidManager.Instance.isAlram())
        {
            goGcm[0].SetActive(true);
            if (fOption[6] == 1)
            {
                goGcm[2].SetActive(true);
            }
            else
            {
                goGcm[3].SetActive(true);
            }

            if (fOption[7] == 1)
            {
                goGcm[4].SetActive(true);
            }
            else
            {
                goGcm[5].SetActive(true);
            }

            if (fOption[6] == 0 && fOption[7] == 0)
            {
                allNotiOff();
            }

        }
        else
        {
            // With alarms unavailable, all three pairs show their off objects, but slots 5 to 7
            // keep their stored values.
            goGcm[1].SetActive(true);
            goGcm[3].SetActive(true);
            goGcm[5].SetActive(true);
        }

        Debug.Log("LoadOption bGuest:" + LobbyManager.Instance.bGuest);
        // Guests get logout pair index 0 and account users get index 1.
        if (LobbyManager.Instance.bGuest)
        {
            SetChageButton(goLogout[0], goLogout[1], true, false);
        }
        else
        {
            SetChageButton(goLogout[0], goLogout[1], false, true);
        }

    }

    /// <summary>
    /// Sets two objects' active flags in one call. Every caller passes opposite values, so exactly
    /// one object of each pair is shown.
    /// </summary>
    void SetChageButton(GameObject go1, GameObject go2, bool b1, bool b2)
    {
        go1.SetActive(b1);
        go2.SetActive(b2);
    }

}
