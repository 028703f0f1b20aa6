/*
 * One row of the player list. It shows a player's picture, name, social points and rank, or a
 * waiting or invite state for an empty seat. BABSlotUserManager creates the rows and pushes
 * records into them through setUserData. A change of player plays a flip animation that swaps the
 * content halfway. A rise in points for the same player shows a floating gain label. Child objects
 * are found by name in Start, so the prefab must contain profile, pic, name, account, myBg and
 * rank.
 */
using UnityEngine;
using System.Collections;
	using Holoville.HOTween;


public class BABSlotUserProfile : MonoBehaviour {

	public Renderer userPic;
	private Shader photoShader;
	private Transform myTransform;
	private SysFontText userName = null;
	private tk2dTextMesh chipLabel = null;	
	/// <summary>
	/// Points value currently displayed; setUserData compares new points against it to size the
	/// gain label.
	/// </summary>
	private long _userAccount = 0;
	private Transform profileObj;
	private Material defaultPic;

	private BABSlotUserManager userManager;
	private Material picMaterial;
	private GameObject myProfileBg;
	private GameObject rankObj;

	public int rankNum = 0;
	public GameObject inviteBt;
	/// <summary>
	/// Starts at -1, which matches no empty seat (0), so the first record given to a row goes
	/// through the flip animation.
	/// </summary>
	public int userNo = -1;
	private BABSlotUserData userData;
	/// <summary>
	/// Record waiting to be applied halfway through changeAni.
	/// </summary>
	private BABSlotUserData userTData;
	public Transform gainMoneyPre;

	public long userAccount{
		get{
			return _userAccount;
		}

		// Writes to chipLabel, which is assigned in Start, so the setter needs Start to have run.
		set{
			_userAccount = value;
			chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
			chipLabel.Commit();
		}
	}

	void Awake() {

	}
	
	// Use this for initialization
	void Start () {
		myTransform = this.transform;
		profileObj = myTransform.Find("profile");
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		picMaterial = new Material(photoShader);
		userPic = profileObj.Find("pic").GetComponent<Renderer>();
		userName = profileObj.Find("name").GetComponent<SysFontText>();
		chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit();
		myProfileBg = profileObj.Find("myBg").gameObject;
		myProfileBg.SetActive(false);
		rankObj = profileObj.Find("rank").gameObject;
		rankObj.GetComponent<tk2dTextMesh>().text = rankNum.ToString();
		userManager = GameObject.FindObjectOfType<BABSlotUserManager>();
		inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
		inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";
		// Keeps the prefab's own material to restore when a seat has no picture.
		defaultPic = userPic.material;
		if(!LobbyManager.Instance.bGuest) {
			profileObj.gameObject.SetActive(false);
			inviteBt.SetActive(true);
		}else {
			profileObj.gameObject.SetActive(false);
			inviteBt.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// A null texture restores the default picture. Otherwise a material made in Start is reused
	/// for every picture this row shows.
	/// </summary>
	public void setPicTexture(Texture2D p_texture) {
		if(p_texture != null) {
			userPic.material = picMaterial;
			userPic.material.mainTexture = p_texture;
		}else {
			userPic.material = defaultPic;			
		}
	}

	public void setUserData(BABSlotUserData p_data) {

		userTData = p_data;
		if(p_data.userNo != userNo) {
			// Stops any running flip so only the newest record is applied.
			StopAllCoroutines();
			StartCoroutine(changeAni());
		}else {
			// Example: shown 100, new 150 gives a +50 label. A drop shows no label.
			if(userAccount < p_data.userSocialPoint) {
				this.showGainMoney(p_data.userSocialPoint - userAccount);
			}
			this.changeProfile(p_data);
		}
	}

	IEnumerator changeAni () {

		if(myTransform == null) {
			myTransform = this.transform;
		}

		// scale down.
		int tFrame = 10;
		float scaleValue = 1f;
		// Ten frames of 0.1 each take the x scale from 1 to about 0. The content is swapped while
		// the row is edge-on, and ten more frames bring it back.
		for (int i=0; i<tFrame; i++) {
			myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
			scaleValue -= (1f / tFrame);
			yield return 0;
		}
		this.changeProfile(userTData);

		// scale up.
		for (int i=0; i<tFrame; i++) {
			myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
			scaleValue += (1f / tFrame);
			yield return 0;
		}
		// Sets the scale exactly, removing drift left by the float steps.
		myTransform.localScale = Vector3.one;
	}

	void changeProfile (BABSlotUserData p_data) {
		// User number 0 means an empty seat.
		if(p_data != null && p_data.userNo != 0) {
			rankObj.SetActive(true);
			inviteBt.SetActive(false);
			profileObj.gameObject.SetActive(true);
			this.setPicTexture(p_data.userPicTexture);
			userName.Text = p_data.name;
			if(p_data.userSocialPoint < 0L) {
				// Negative points (the -1 empty marker) are clamped to 0 on the shared record
				// itself, which also changes how the manager sorts it.
				p_data.userSocialPoint = 0;
			}
			userAccount = p_data.userSocialPoint;
			userNo = p_data.userNo;
			// The local player's row gets its background and a green rank number.
			if(userNo == GlobalData.g_iMyUserNo) {
				myProfileBg.SetActive(true);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color(0.3921f, 0.95294f, 0f);
			}else {
				myProfileBg.SetActive(false);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color(1f, 1f, 1f);
			}
		}else {
			myProfileBg.SetActive(false);
			userName.Text = "waiting";
			this.setPicTexture(null);
			chipLabel.text = string.Empty;
			userNo = 0;
			// Non-guests see the invite button on empty rows; guests only lose the rank number.
			if(!LobbyManager.Instance.bGuest) {
				profileObj.gameObject.SetActive(false);
				inviteBt.SetActive(true);
			}else {
				rankObj.SetActive(false);
			}
		}
		userData = p_data;
		if(userData != null)
		{
			// A rank badge is attached for any non-null record, empty seats included.
			Transform rankQuad = CPopupManager.Instance.attachRankPre(this.userPic.transform, new Vector3(0f, 0.4535713f, -0.01f), userData.gameRank);
			if(rankQuad != null)
				rankQuad.localScale = new Vector3(0.01470588f, 0.01470588f, 1);
		}
	}

	private CPopEmoticon popemo = null;
	public void SetEmoticon(string sprName)
	{
		// Only one emoticon per row: the old one is destroyed first.
		if(popemo != null)
		{
			popemo.DestroyNow();
		}
		
		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, this.transform, Vector3.zero);
			// Clears the reference when the popup closes so it is not destroyed a second time.
			popemo.OnClose += (CPopupBase obj) =>
			{
				popemo = null;
			};
			
			popemo.Show();
		}
		catch(System.Exception)
		{
			// On any failure the row simply has no emoticon.
			popemo = null;
		}
	}

	public void showAccount () {
		PopupManager.Instance.showUserAccount(userNo, null);
	}

	public void showGainMoney(long p_GainMoney) {
	
		// Nothing to show for a zero gain.
		if(p_GainMoney == 0)
			return;
		
		Transform beforeParent = myTransform.parent;
		// Unparented so localPosition gives the world position. The label is skipped when the row
		// is outside 190 to -250, or when the manager is moved sideways.
		myTransform.parent = null;
		Debug.Log("myTransform.localPosition.y " + myTransform.localPosition.y + " rank " + rankNum);
		if(myTransform.localPosition.y > 190f ||
		   myTransform.localPosition.y < -250f ||
		   Mathf.Abs(userManager.transform.localPosition.x) > 0f)
		{
			myTransform.parent = beforeParent;
			return;
		}
		myTransform.parent = beforeParent;

		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}

	private IEnumerator showGainMoneyInterval(long p_GainMoney) {
		// The label is a child of the row 3 units in front. It rises 50 units over 1.5 seconds
		// while fading and is destroyed after 3.3 seconds, even if the coroutine is stopped.
		Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
		gainMoneyObj.gameObject.layer = 0;
		gainMoneyObj.parent = this.myTransform;
		gainMoneyObj.localPosition = Vector3.back * 3f;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		Destroy(gainMoneyObj.gameObject, 3.3f);
		HotweenAnimation.MoveTo(gainMoneyObj, (Vector3.up * 50f) + (Vector3.back * 3f), 0f, 1.5f, EaseType.AnimationCurve, null);
		yield return new WaitForSeconds(1.5f);
	}
}
