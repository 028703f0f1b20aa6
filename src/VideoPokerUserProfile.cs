/*
 * Drives one seat's profile widget: picture, name, shown score, rank label, jackpot markers, fire
 * animation and invite button. The manager passes the seat's record to setUserData. A new occupant
 * triggers a horizontal squash-and-grow flip in changeAni, which swaps the contents at its
 * midpoint. The same occupant instead gets a floating gain label, a rank-up effect when its rank
 * improves, and a redraw. Start resolves every child object, so it must run before any setUserData
 * call.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System;
using System.Collections;
using Spine;
using Spine.Unity;


public class VideoPokerUserProfile : MonoBehaviour {

	public Renderer userPic;
	private Shader photoShader;
	private Transform myTransform;
	private SysFontText userName;
    private tk2dTextMesh chipLabel;
	private long _userAccount;

	/// <summary>
	/// The setter also rewrites and commits the chip label, so it can only be used after Start has
	/// found chipLabel.
	/// </summary>
	public long userAccount{
		get{
			return _userAccount;
		}
		set{
			_userAccount = value;
			chipLabel.text = N_Utils.makeMoneyString( _userAccount , 5 , 0);
			chipLabel.Commit();
		}
	}
	/// <summary>
	/// Starts at -1, which matches no record, so the first setUserData always takes the flip path,
	/// even for an empty seat whose userNo is 0.
	/// </summary>
	public int userNo = -1;
	
	private Transform profileObj;


	private Material defaultPic;

	private VideoPokerUserManager userManager;
	private Material picMaterial;

	private GameObject myProfileBg;
	public GameObject[] jackpotGuides;

	private GameObject rankObj;
	private GameObject rankBgObj;

	private SkeletonAnimation fireAni;
	public GameObject inviteBt;


	private VideoPokerUserData userData;
	private VideoPokerUserData userTData;

	private Transform effObj;

	/// <summary>
	/// Last rank seen for the current occupant. It is reset to 10, above the ranks 1 to 6 the
	/// manager assigns, so the first score rise after a change of occupant always counts as a
	/// rank-up.
	/// </summary>
	private int tRankNum = 10;

	private string[] userEffAnimName = { "great", "great2", "great3"};

	private CPopEmoticon popemo;

	// Use this for initialization
	void Start () {
		
		// Resolves child objects. bg and myBg are reparented to this transform, so hiding profile
		// on an empty seat does not hide them. defaultPic keeps the scene's material so that
		// setPicTexture(null) can restore it.
		myTransform = transform;
		profileObj = myTransform.Find ("profile");

		photoShader = Shader.Find ("tk2d/BlendVertexColor");

		picMaterial = new Material (photoShader);

	
		userPic = profileObj.Find ("pic").GetComponent<Renderer>();
		userName = profileObj.Find ("name").GetComponent<SysFontText>();
		chipLabel = myTransform.Find ("profile").Find ("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit ();
		rankBgObj = profileObj.Find ("bg").Find ("rankBg").gameObject;
		profileObj.Find ("bg").parent = myTransform;
		myProfileBg = profileObj.Find ("myBg").gameObject;
		myProfileBg.transform.parent = myTransform;
		myProfileBg.SetActive (false);

		rankObj = profileObj.Find ("rank").gameObject;

		fireAni =  myTransform.Find ("profile").Find("fireani").GetComponent<SkeletonAnimation>();
		fireAni.gameObject.SetActive (false);

		userManager = FindObjectOfType<VideoPokerUserManager> ();
		defaultPic = userPic.material;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void setPicTexture(Texture2D p_texture)
	{		
		if (p_texture != null) {
			userPic.material = picMaterial;
			userPic.material.mainTexture = p_texture;
		} else {
			userPic.material = defaultPic ;
		}
	}

	/// <summary>
	/// Same occupant: a rise over the shown value plays a gain label and marks a change. The shown
	/// value is read before changeProfile overwrites it, so keep that order. A drop is not a change
	/// but is still displayed. New occupant: running coroutines, including pending gain labels, are
	/// cancelled and the flip starts.
	/// </summary>
	public bool setUserData(VideoPokerUserData p_data,bool p_isSkip = false)
	{
		userTData = p_data;
		bool isChange = false;
		if (p_data.userNo != userNo) {
			tRankNum = 10;
			StopAllCoroutines ();
			StartCoroutine (changeAni ());
		} else {
            bool isRank = false;


			if (userAccount < p_data.userSocialPoint) {
				showGainMoney (p_data.userSocialPoint - userAccount, p_isSkip);
                if (p_data.userSocialPoint - userAccount != 0)
                {
                    isChange = true;
                }
                if (p_data.userNo == GlobalData.g_iMyUserNo)
                {
                    userManager.ObjManager().showMySocialPointMoney(p_data.userSocialPoint - userAccount);
                }
			}

            if (isChange)
            {
                Debug.Log("userData.rank " + tRankNum + " p_data.rank " + p_data.rank);
                // A rank-up only counts when the new rank is a smaller number; for example,
                // tRankNum 3 and rank 2 set isRank.
                if (tRankNum > p_data.rank)
                {
                    isRank = true;
                }
                tRankNum = p_data.rank;
            }

			changeProfile (p_data, isRank);
		}
        return isChange;
	}

	/// <summary>
	/// Shrinks the x scale in 0.1 steps from 1 to about 0 over ten frames, then swaps content using
	/// userTData, which holds the latest record even if it was replaced during the shrink. It then
	/// grows back, and the final assignment removes float drift.
	/// </summary>
	IEnumerator changeAni()
	{
		int tFrame = 10;

		float scaleValue = 1.0f;
		for(int i = 0; i < 10; i++)
		{
			myTransform.localScale = new Vector3 (1f * scaleValue, 1f, 1f);
			scaleValue -= 1.0f / tFrame;
			yield return 0;
		}
		changeProfile (userTData, false);
		for(int i = 0; i < 10; i++)
		{
			myTransform.localScale = new Vector3 (1f * scaleValue, 1f, 1f);
			scaleValue += 1.0f / tFrame;
			yield return 0;
		}
		myTransform.localScale = Vector3.one;
	}

	void changeProfile(VideoPokerUserData p_data,bool b_userEff = false)
	{
        Debug.Log("changeProfile Ani !! b_userEff " + b_userEff);
		
        if (p_data != null && p_data.userNo != 0) {
			rankBgObj.SetActive (true);
			rankObj.SetActive (true);
			rankObj.GetComponent<tk2dTextMesh> ().text = p_data.rank.ToString();
			inviteBt.SetActive(false);
			profileObj.gameObject.SetActive (true);

            setPicTexture(p_data.userPicTexture);
            userName.Text = p_data.name;

			// Clamps on the shared record itself, so the manager sees 0 rather than a negative
			// value afterwards.
			if (p_data.userSocialPoint < 0)
				p_data.userSocialPoint = 0;
			userAccount = p_data.userSocialPoint;
			userNo = p_data.userNo;
			showJackPotCount(p_data.jackpotCount);
			// Fire tiers: 5 to 6 jackpots play animation 1, 7 to 8 play 2, 9 or more play 3, and
			// fewer hide the animation.
			if (p_data.jackpotCount >= 5 && p_data.jackpotCount <= 6)
			{
				fireAni.gameObject.SetActive (true);
				fireAni.AnimationName = "1";
				fireAni.Reset();
			}
			else if (p_data.jackpotCount >= 7 && p_data.jackpotCount <= 8)
			{
				fireAni.gameObject.SetActive (true);
				fireAni.AnimationName = "2";
				fireAni.Reset();
			}
			else if (p_data.jackpotCount >= 9)
			{
				fireAni.gameObject.SetActive (true);
				fireAni.AnimationName = "3";
				fireAni.Reset();
			}
			else
			{
				fireAni.gameObject.SetActive (false);
			}
				
			if (userNo == GlobalData.g_iMyUserNo) {
				myProfileBg.SetActive(true);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color32(0, 34, 60, 255);
			}
			else
			{
				myProfileBg.SetActive(false);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color32(25, 17, 0, 255);

			}

			// The rank-up effect plays only for ranks 1 to 3. Any previous effect is destroyed
			// first, so only one exists at a time. Rank 1 gets the third name and rank 3 the
			// first.
			if (p_data.rank < 4 && b_userEff) 
			{
				if (effObj != null) {
					Destroy (effObj.gameObject);
				}

				effObj = userManager.userEffAnim ();
				SkeletonAnimation tState = effObj.GetComponent<SkeletonAnimation> ();
				if (p_data.rank == 1) {
					effObj.parent = profileObj.transform;
					effObj.localPosition = new Vector3 (0, -16.25f, -5f);
					tState.state.SetAnimation (0, userEffAnimName [2], false);
				} else if (p_data.rank == 2)
				{
					effObj.parent = profileObj.transform;
					effObj.localPosition = new Vector3 (0, -16.25f, -5f);
					tState.state.SetAnimation (0, userEffAnimName [1], false);
				}
				else if (p_data.rank == 3)
				{
					effObj.parent = profileObj.transform;
					effObj.localPosition = new Vector3 (0, -16.25f, -5f);
					tState.state.SetAnimation (0, userEffAnimName [0], false);
				}
			}
		} else {
			// Empty seat: the profile is hidden, the invite button is shown, and userNo is set to
			// 0 so the next occupant triggers the flip.
			myProfileBg.SetActive (false);
			rankBgObj.SetActive (false);
			userName.Text = "invite";
			setPicTexture(null);
			chipLabel.text = string.Empty;
			userNo = 0;
			if (!LobbyManager.Instance.bGuest)
			{
                profileObj.gameObject.SetActive(false);
				inviteBt.SetActive(true);
			}
			else
			{
				profileObj.gameObject.SetActive(false);
				inviteBt.SetActive(true);
			}

		}

		userData = p_data;

        // A rank badge is attached for every non-null record, empty seats included.
        if (userData != null)
        {
            Debug.Log("attachRankPre :: userData.gameRank = " + userData.gameRank);
            Transform _ranker = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.02f, 0.5f, -0.01f), userData.gameRank);
            if (_ranker != null)
            {
                _ranker.localScale = new Vector3(0.01470588f, 0.01470588f, 1f);
            }
        }
	}

	/// <summary>
	/// Only one emoticon exists at a time: the old one is closed first, its close event clears the
	/// field, and a failure while creating it leaves the field null.
	/// </summary>
	public void SetEmoticon(string sprName)
	{
		if( popemo != null )
			popemo.DestroyNow();
		try{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero );
			popemo.OnClose += (CPopupBase obj) => { popemo = null; };
			popemo.Show();
		}catch( Exception ){
			popemo = null;
		}
	}

	public void showAccount()
	{
		PopupManager.Instance.showUserAccount (userNo);
	}
	
	/// <summary>
	/// Zero gains are ignored. p_isSkip only suppresses the shot effect; the label still appears.
	/// </summary>
	public void showGainMoney(long p_GainMoney,bool p_isSkip = false)
	{
		if (p_GainMoney == 0) {
			return;
		}
		if (!p_isSkip) {
			shotBullet();
		}
		StartCoroutine (showGainMoneyInterval(p_GainMoney));
	}

	public Transform pirateBullet;
	public void shotBullet()
	{
	}

	public Transform gainMoneyPre;

	/// <summary>
	/// Lights the first p_cnt markers and hides the rest; a count beyond the array length lights
	/// all of them.
	/// </summary>
	public void showJackPotCount(int p_cnt)
	{
		if (p_cnt == 0) {
			for(int i = 0; i < jackpotGuides.Length; i++)
			{
				jackpotGuides[i].SetActive(false);
			}
		} else {
			for(int i = 0; i < jackpotGuides.Length; i++)
			{
				if(i < p_cnt)
				{
					jackpotGuides[i].SetActive(true);
				}
				else
				{
					jackpotGuides[i].SetActive(false);
				}
			}
		
		}
	}

	/// <summary>
	/// Runs on this component, so a change of occupant within the first 0.5 s cancels the label.
	/// The label takes this object's layer, fades, rises 50 units over 1.5 s and is destroyed after
	/// 3.3 s.
	/// </summary>
	IEnumerator showGainMoneyInterval(long p_GainMoney)
	{

		yield return new WaitForSeconds (0.5f);

		Transform gainMoneyObj = Instantiate (gainMoneyPre) as Transform;
		gainMoneyObj.gameObject.layer = this.gameObject.layer;
		gainMoneyObj.parent = this.myTransform;
		gainMoneyObj.localPosition = Vector3.back;
		gainMoneyObj.GetComponent<N_tk2dFadeOut> ().spriteFadeOutInTime (1f, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh> ().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		Destroy (gainMoneyObj.gameObject, 3.3f);

		HotweenAnimation.MoveTo (gainMoneyObj, Vector3.up * 50 + Vector3.back, 0.0f, 1.5f, EaseType.Linear, null);

		yield return new WaitForSeconds (1.5f);
	}

	public Transform chatPosition;



}
