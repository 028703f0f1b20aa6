/*
 * Opens and closes the menu button list, swapping the menu sprite and tracking the state in
 * isEnabled. Each item handler closes the menu, and the record handler also shows popupRecord.
 */
using UnityEngine;


public class BCMenuButtonList : MonoBehaviour {

    [SerializeField]
    private UISprite btn_menu;
    [SerializeField]
    private GameObject btnList;
    public BCPopupRecord popupRecord;

    public bool isEnabled;

    public void OpenMenu() {
        isEnabled = true;
        btn_menu.spriteName = "Ui_Btn_Menu_Tap";
        btnList.SetActive(true);
    }

    public void CloseMenu() {
        isEnabled = false;
        btn_menu.spriteName = "Ui_Btn_Menu";
        btnList.SetActive(false);
    }

    void OnClickRecord() {
        popupRecord.gameObject.SetActive(true);
        CloseMenu();
    }

    void OnClickSetting() {
        CloseMenu();
    }

    void OnClickStander() {
        CloseMenu();
    }
}
