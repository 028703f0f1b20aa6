/*
 * In the level named "middleLoadingScene", Start hides this object when PopupManager reports a
 * first game start, and otherwise turns on the sprite child for the current language.
 * ClickHelpDesk opens the help desk through PopupManager when one exists; otherwise it shows a
 * copy of the "HelpDesk" child under this object.
 */
using UnityEngine;

public class HelpDesk : MonoBehaviour {

    // Use this for initialization
    public void Start() {    
        if(Application.loadedLevelName == "middleLoadingScene"){
			if(PopupManager.Instance != null && PopupManager.Instance.isFirstGameStart)   
                gameObject.SetActive(false);
			else
				SetHelpDeskImg();
        }

    }

    public void ClickHelpDesk() {
		if(PopupManager.Instance != null)
		{
			PopupManager.Instance.ShowHelpDesk();

		}
		else
		{
			// The child found here is a template. The copy is reparented under this object, placed
			// at a fixed local position and grown from 0.1 to full scale over 0.1 seconds. It
			// takes the template's name, so a later FindChild("HelpDesk") can match either one.
			GameObject obj = gameObject.transform.FindChild("HelpDesk").gameObject; 
			obj = (GameObject)Instantiate (obj);
			obj.SetActive (true);
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(519, -308);
			obj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			HotweenAnimation.ScaleTo(obj.transform, new Vector3(1, 1, 1), 0, 0.1f, Holoville.HOTween.EaseType.Linear, null);
			obj.name = "HelpDesk";
		}
      
    }

    //Add Langauge
    public void SetHelpDeskImg() {

        // Only the child for the current language is switched on, and the others are left as they
        // are. A missing child is skipped, and unlisted language types fall back to Chn_Spr.
        if(ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_CHI) {
            if(transform.FindChild("Chn_Spr") != null) {
                transform.FindChild("Chn_Spr").gameObject.SetActive(true);
            }
        }else if(ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_THI) {
            if(transform.FindChild("Tha_Spr") != null) {
                transform.FindChild("Tha_Spr").gameObject.SetActive(true);
            }
        }else if(ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_ENG) {
            if(transform.FindChild("Eng_Spr") != null) {
                transform.FindChild("Eng_Spr").gameObject.SetActive(true);
            }
        }
        		else if(ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_JPN) {
            if(transform.FindChild("Jpn_Spr") != null) {
                transform.FindChild("Jpn_Spr").gameObject.SetActive(true);
            }
        }
        else {
            if(transform.FindChild("Chn_Spr") != null) {
                transform.FindChild("Chn_Spr").gameObject.SetActive(true);
            }
        }
    }

}
