/*
 * Drives one player slot on screen. Start looks up the child objects, hides the profile and shows
 * an invite button whose clicks go to the user manager. setUserData is the entry point. A new
 * userNo runs a squash-and-expand coroutine that swaps the profile halfway through. The same
 * userNo refreshes the slot in place and floats a gain amount when points rose. Start must run
 * before any data arrives, because every later method uses the references it caches.
 */
using UnityEngine;
using System.Collections;

public class GDSlotUserProfile : MonoBehaviour
{
	public int userNo = -1;
	public Renderer userPic;
	Shader photoShader;
	Transform myTransform;
	SysFontText userName;
	tk2dTextMesh chipLabel;
	private long _userAccount;
	
	/// <summary>
	/// The setter also formats the value into the chip label and commits the mesh, so it needs
	/// chipLabel from Start.
	/// </summary>
	public long userAccount {
		get {
			return _userAccount;
		}
		set {
			_userAccount = value;
			this.chipLabel.text = N_Utils.makeMoneyString(this._userAccount);
			this.chipLabel.Commit ();
		}
	}

	Transform profileObj;
	
	Material defaultPic;
	GDSlotUserManager userManager;
	Material picMaterial;
	
	GameObject myProfileBg;
	
	GameObject rankObj;
	public int rankNum;

	public GameObject inviteBt;

	public Transform gainMoneyPre;

	/// <summary>
	/// userTData keeps the newest incoming data so changeAni can apply it at its midpoint; userData
	/// is what changeProfile last applied.
	/// </summary>
	GDSlotUserData userData;
	GDSlotUserData userTData;

	void Awake ()
	{
		
	}
	void Start() {
		this.myTransform = transform;
		this.profileObj = myTransform.Find ("profile");
		this.photoShader = Shader.Find ("tk2d/BlendVertexColor");
		// One material built from this shader is reused for every custom picture.
		this.picMaterial = new Material (photoShader);
		
		this.userPic = profileObj.Find ("pic").GetComponent<Renderer> ();
		this.userName = profileObj.Find ("name").GetComponent<SysFontText> ();
		this.chipLabel = myTransform.Find ("profile").Find ("account").GetComponent<tk2dTextMesh> ();
		this.chipLabel.text = "0";
		this.chipLabel.Commit ();
		this.myProfileBg = profileObj.Find ("myBg").gameObject;
		this.myProfileBg.SetActive (false);
		
		this.rankObj = profileObj.Find ("rank").gameObject;
		this.rankObj.GetComponent<tk2dTextMesh>().text = rankNum.ToString();

		this.userManager = GameObject.FindObjectOfType<GDSlotUserManager> ();
		this.inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
		this.inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";
		
		// Captured before any swap so a null texture can restore the original look.
		this.defaultPic = this.userPic.material;
		
		this.profileObj.gameObject.SetActive (false);
		this.inviteBt.SetActive(true);
	}
	void Update() {
		
	}
	
	public void setPicTexture (Texture2D p_texture)
	{
		if(p_texture != null)
		{
			this.userPic.material = picMaterial;
			this.userPic.material.mainTexture = p_texture;
		} else {
			this.userPic.material = defaultPic;
		}
	}
	
	public void setUserData (GDSlotUserData p_data)
	{
		this.userTData = p_data;
		// StopAllCoroutines cancels a running flip and any pending gain popup coroutine before the
		// new flip starts.
		if(p_data.userNo != this.userNo)
		{
			this.StopAllCoroutines();
			this.StartCoroutine(changeAni ());
		}
		else
		{
			// Example: shown 1000 and incoming 1500 floats a gain of 500; a drop shows nothing.
			if(userAccount < p_data.userSocialPoint)
			{
				showGainMoney(p_data.userSocialPoint - userAccount);
			}
			changeProfile (p_data);
		}
	}

	IEnumerator changeAni ()
	{
		if (this.myTransform == null) {
			this.myTransform = this.transform;
		}
		// The first loop sets x scale 1.0 down to 0.1 and leaves scaleValue near 0; the second
		// loop grows it back to about 0.9; the final line snaps to exactly 1 to remove float
		// drift.
		int tFrame = 10;
		float scaleValue = 1f;
		for(int i=0;i<tFrame;i++)
		{
			this.myTransform.localScale = new Vector3 (1f * scaleValue, 1f, 1f);
			scaleValue -= 1f/tFrame;
			yield return 0;
		}
		this.changeProfile (this.userTData);
		for(int i=0;i<tFrame;i++)
		{
			this.myTransform.localScale = new Vector3 (1f * scaleValue, 1f, 1f);
			scaleValue += 1f/tFrame;
			yield return 0;
		}
		this.myTransform.localScale = Vector3.one;
	}
	
	void changeProfile (GDSlotUserData p_data)
	{
		// Null data or userNo 0 means an empty seat, shown as "waiting" with the invite button.
		if (p_data != null && p_data.userNo != 0) {
			this.rankObj.SetActive (true);
			this.inviteBt.SetActive (false);
			profileObj.gameObject.SetActive (true);
			setPicTexture (p_data.userPicTexture);
			userName.Text = p_data.name;
			// Negative points are clamped on the passed-in object itself before display.
			if (p_data.userSocialPoint < 0)
							p_data.userSocialPoint = 0;
			userAccount = p_data.userSocialPoint;
			this.userNo = p_data.userNo;
			
			if (userNo == GlobalData.g_iMyUserNo) {
				myProfileBg.SetActive(true);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color(0.3921f, 0.95294f, 0f);
			} else {
				myProfileBg.SetActive(false);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color(1f, 1f, 1f);
			}
		}
		else
		{
			myProfileBg.SetActive(false);
			userName.Text = "waiting";
			setPicTexture(null);
			
			// Writes the label directly, so the stored account value is left unchanged.
			chipLabel.text = string.Empty;
			userNo = 0;

			profileObj.gameObject.SetActive (false);
			inviteBt.SetActive(true);
		}
		
		userData = p_data;
		if(userData != null) {
			// Rank badge hangs just above the picture, scaled down to suit the slot.
			Transform rank = CPopupManager.Instance.attachRankPre (this.userPic.transform, new Vector3 (0, 0.445f, -0.01f), userData.gameRank);
			if (rank != null) {
				rank.localScale = new Vector3 (0.0143f, 0.0143f, 1f);
			}
		}
	}

	CPopEmoticon popemo;


	public void SetEmoticon(string sprName) {
		// Only one emoticon exists per slot; OnClose and the catch both clear the reference.
		if (popemo != null)
			popemo.DestroyNow();

		try {
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform
			                                               , Vector3.zero+Vector3.zero);
			popemo.OnClose += (CPopupBase obj) => {
				
				popemo = null;
			};
			
			popemo.Show();
		}
		catch(System.Exception) {
			popemo = null;
		}
	}

	public void showAccount()
	{
		PopupManager.Instance.showUserAccount(userNo);
	}


	/// <summary>
	/// Shows the gain money.
	/// </summary>
	/// <param name="p_GainMoney">P_ gain money.</param>
	public void showGainMoney(long p_GainMoney)
	{
		if(p_GainMoney == 0)
			return;
		// With no parent, localPosition equals world position, so the bounds below test world y;
		// the old parent is restored on both paths.
		Transform oldTr = myTransform.parent;
		myTransform.parent = null;

		Debug.Log ("myTransform.localPosition.y " +myTransform.localPosition.y+" rank " +this.rankNum);
		if(myTransform.localPosition.y > 190f 
		   || myTransform.localPosition.y < -250f 
		   || Mathf.Abs(userManager.transform.localPosition.x) > 0f)
		{
			myTransform.parent = oldTr;
			return;
		}

		myTransform.parent = oldTr;
		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}
	
	private IEnumerator showGainMoneyInterval(long p_GainMoney)
	{

		// The popup is parented to the slot, offset along -z, doubled in size, and fades while it
		// moves up 50 units over 1.5 s.
		Transform gainMoneyObj = (Transform)Instantiate (gainMoneyPre);
		gainMoneyObj.gameObject.layer = 0;
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back*3f;
		gainMoneyObj.localScale *= 2f;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f,0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		
		// Destroyed after 3.3 s regardless of the tween.
		Destroy(gainMoneyObj.gameObject,3.3f);
		HotweenAnimation.MoveTo(gainMoneyObj,Vector3.up*50f+Vector3.back*3f,0f,1.5f,Holoville.HOTween.EaseType.AnimationCurve);

		yield return new WaitForSeconds(1.5f);
	}
	
	
}
