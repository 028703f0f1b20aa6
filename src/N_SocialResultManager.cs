/*
 * Shows a ranking popup of up to six players and closes it after 10 seconds or when hideUI is
 * called. Awake binds each slot to its child objects, and the caller then fills the slots through
 * setSocialResult. hideUI hides the popup, sends the local player's recorded prize to the Sicbo
 * profile when in the Sicbo scene, and notifies the object given to setCallBackObj.
 */
using UnityEngine;
using System.Collections;

public class N_SocialResultManager : MonoBehaviour {

	private Transform myTransform;

	/// <summary>
	/// The six slots map to the children "user0" to "user5", which initObjs finds by name.
	/// </summary>
	private N_SocialResultUser[] userObjs = new N_SocialResultUser[6];

	/// <summary>
	/// Holds the prize of the local user's slot so that hideUI can show it as gained money.
	/// </summary>
	long myReward = 0;
	
	/// <summary>
	/// The material that slot 0's picture has at Awake. Any slot whose data has no picture uses it.
	/// </summary>
	Material defalutPic;

	GameObject callbackObj;

	SicboUserInfoManager userInfoManager = null;
	SicboManager sicboManager = null;
	// Use this for initialization
	void Awake() {
		initObjs();
	}
	
	void Start() {

	}
		
	void Update() {

	}

	void OnEnable() {
		// Every enable starts a fresh 10-second auto-close. Disabling the object stops the
		// coroutine, so a popup closed early leaves no timer pending.
		StartCoroutine(hideInterval());
	}

	IEnumerator hideInterval() {
		yield return new WaitForSeconds(10f);
		hideUI();
	}

	public void setSocialResult(int p_index, N_SocialResultUserData p_data = null) {
		// myReward is reset when slot 0 is set, so fill the slots in order starting from slot 0.
		if(p_index == 0) {
			myReward = 0;
		}

		// A null entry or a userNo of 0 counts as an empty slot and hides that row.
		if(p_data == null || p_data.userNo == 0) {
			userObjs[p_index].userObj.gameObject.SetActive(false);
		} else {
			userObjs[p_index].userObj.gameObject.SetActive(true);

			//local my user
			if(p_data.userNo == GlobalData.g_iMyUserNo) {
				userObjs[p_index].selectBar.SetActive(true);
				if(p_data.prize > 0) {
					CPopupManager.Instance.makeMoneyAni();
				}
				myReward = p_data.prize;
			} else {
				userObjs[p_index].selectBar.SetActive(false);
			}
			
			userObjs[p_index].userName.Text = p_data.userName;
			// The rank shown comes from the slot position (slot 0 shows "1"), not from
			// p_data.rank.
			userObjs[p_index].rank.text = (p_index+1).ToString();
			userObjs[p_index].point.text = p_data.point.ToString();
			userObjs[p_index].prize.text = GameManager.Instance.ToStringMoney(p_data.prize);
			
			
			if(p_data.userPic != null) {
				userObjs[p_index].userPic.material = p_data.userPic;
			} else {
				userObjs[p_index].userPic.material = defalutPic;
			}
		}

	}

	void initObjs() {

		myTransform = transform;

		for(int i=0; i<userObjs.Length; i++) {
			userObjs[i] = new N_SocialResultUser();
			userObjs[i].userObj = myTransform.Find("user"+i);
			userObjs[i].userName = userObjs[i].userObj.Find("name").GetComponent<SysFontText>();
			userObjs[i].rank = userObjs[i].userObj.Find("rank").GetComponent<tk2dTextMesh>();
			userObjs[i].point = userObjs[i].userObj.Find("point").GetComponent<tk2dTextMesh>();
			userObjs[i].prize = userObjs[i].userObj.Find("prize").GetComponent<tk2dTextMesh>();
			userObjs[i].userPic = userObjs[i].userObj.Find("pic").GetComponent<Renderer>();
			userObjs[i].selectBar = userObjs[i].userObj.Find("SelectBar").gameObject;
		}

		// This is captured before any setSocialResult call replaces slot 0's material.
		defalutPic = userObjs[0].userPic.material;
	}

	public void setCallBackObj(GameObject p_gameObj) {
		callbackObj = p_gameObj;
	}
	
	public void hideUI() {
		// In the Sicbo scene, the managers are looked up lazily and cached for later closes.
		if(SceneManager.Instance._eSceneState == SceneManager.eScene.Sicbo) {
			if(userInfoManager == null) {
				userInfoManager = FindObjectOfType<SicboUserInfoManager>();
			}
			
			if(sicboManager == null) {
				sicboManager = FindObjectOfType<SicboManager>();
			}
			
			//local my user
			if(GlobalData.g_bMySeat != -1 && userInfoManager != null) {
				userInfoManager.myProfile.showGainMoney(myReward);
			}
			
			// The popup is hidden before the social point is reset and before the callback object
			// receives "socialResultPopClose".
			gameObject.SetActive (false);
			
			if(sicboManager != null) {
				sicboManager.setUISocialPoint(0);
			}
			
			if(callbackObj != null)
				callbackObj.SendMessage("socialResultPopClose");
		} else {
			//소셜만 먼저 제거
			gameObject.SetActive (false);
			
			if(callbackObj != null)
				callbackObj.SendMessage("socialResultPopClose");
		}
	}
}

public class N_SocialResultUserData {
	public string userName;
	public Material userPic;
	public int rank;
	public long point;
	public long prize;
	public int userNo;
}

public class N_SocialResultUser {
	public SysFontText userName;
	public Renderer userPic;
	public tk2dTextMesh rank;
	public tk2dTextMesh point;
	public tk2dTextMesh prize;
	public Transform userObj;

	public GameObject selectBar;
}
