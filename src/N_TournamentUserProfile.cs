/*
 * Fills one row of a tournament ranking list from an MS_TOUR_RANK record and loads the player's
 * avatar into the row's renderer. setUserInfo picks the row background (index 1 for the local
 * player, 0 otherwise), shows rank, prize and score, and then calls loadPic. Rows with no rank
 * that are not the local player show dashes. The avatar material is created on the first load, and
 * the renderer's material at that moment becomes the fallback for failed loads and empty rows.
 */
using UnityEngine;
using System;

public class N_TournamentUserProfile : MonoBehaviour {

	public Renderer		userPic;	
	private Shader		photoShader = null;
	private Material 	picMaterial;
	private Material 	defaultPic = null;


	public SysFontText	userName;
	public tk2dTextMesh rank;
	public tk2dTextMesh prize;
	public tk2dTextMesh	score;

	public int			prizeDigit = 4;	//! 포멧팅 자릿수 -- 점수 외 나머지 소지금, 상금 필드의 포멧팅에 사용함.
	public tk2dSprite	rankSpr;

	static string[] rankSprNames = {
		"popup_challenge_bar_rank1",
		"popup_challenge_bar_rank2",
		"popup_challenge_bar_rank3"
	};

	public GameObject[] bgs;

	private MS_TOUR_RANK userInfo;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setUserInfo (MS_TOUR_RANK p_userInfo)
	{
		userInfo = p_userInfo;

		// A row is filled when it has a rank or belongs to the local player; otherwise every field
		// shows a dash.
		if (userInfo.nUserRanking > 0 || p_userInfo.nUserNo == GlobalData.g_iUSN)
		{
			if (p_userInfo.nUserNo == GlobalData.g_iUSN)
			{
				if (bgs != null && bgs.Length > 0)
				{
					N_Utils.setObjActiveInArr (bgs, 1);
				}
			}
			else
			{
				if (bgs != null && bgs.Length > 0)
				{
					N_Utils.setObjActiveInArr (bgs, 0);
				}
			}

			userName.Text = userInfo.osNickName;
			if (prize != null)
			{

				prize.text = N_Utils.makeMoneyString(userInfo.n64TourReward, prizeDigit, 0);
			}

			if (rankSpr != null)
			{
				// Ranks 1 to 3 use a medal sprite picked by rank - 1, and the text is cleared. A
				// rank of 0 or below, which reaches this point only on the local player's row,
				// is shown as text.
				if (userInfo.nUserRanking > 0 && userInfo.nUserRanking < 4)
				{
					rankSpr.gameObject.SetActive (true);
					rank.text = string.Empty;
					rankSpr.SetSprite (rankSprNames [userInfo.nUserRanking - 1]);
				}
				else
				{
					if( rank != null )
					{
						rank.text = userInfo.nUserRanking.ToString();
					}
					rankSpr.gameObject.SetActive (false);
				}
			}
			else
			{
				if( rank != null )
				{
					rank.text = userInfo.nUserRanking.ToString();
				}
			}

			if( score != null)
			{
				score.text = N_Utils.makeMoneyString(userInfo.n64TourPoint, 6, 0);
			}

			//! 프로필 이미지
			loadPic ();
		}
		else
		{
			userName.Text = "-";
			if( prize != null)
			{
				prize.text = "-";
			}
		
			if (rank != null)
			{
				rank.text = "-";
			}

			if (score != null)
			{
				score.text = "-";
			}

			if( rankSpr != null)
			{
				rankSpr.gameObject.SetActive (false);
			}
			
			// defaultPic is set only once a picture load has created the material, so before that
			// the renderer is left as it is.
			if (defaultPic != null)
			{
				userPic.material = defaultPic;
			}
		}
	}

	void initPicMat ()
	{
		// Must run before any picture is assigned, because defaultPic captures the renderer's
		// original material here.
		photoShader = Shader.Find ("tk2d/BlendVertexColor");
		picMaterial = new Material (photoShader);
		picMaterial.mainTexture = AssignManager.Instance.textureLoad;
		defaultPic = userPic.material;
	}

	void loadPic ()
	{
		if (picMaterial == null)
		{
			initPicMat ();
		}
		
		AndroidManager.Instance.mgasclient.CasinoLoadAvatarWithUserId (WWW.EscapeURL (userInfo.nUserNo.ToString ()),  userInfo.szUserID, delegate(MGASClient.RESULT result, string aText, Texture2D aTexture)
		{
			if (result == MGASClient.RESULT.SUCCESS)
			{
				// A texture flagged by isBogus leaves the current material in place.
				if(TextureBogusExtensions.isBogus (aTexture)) {
					return;
				}
				try
				{
					if (aTexture != null)
					{
						userPic.material = picMaterial;
						userPic.material.mainTexture = aTexture;
					}
					else
					{
						userPic.material = defaultPic;
					}
				}
				catch (Exception e)
				{
					userPic.material = defaultPic;
					Debug.Log ("N_TournamentUserProfile set aTexture Err " + e);
				}
			}
			else
			{
				userPic.material = defaultPic;
			}
		});
	}

	public void showAccount ()
	{
		// Uses the record from the last setUserInfo call.
		PopupManager.Instance.showUserAccount (userInfo.nUserNo);
	}
}
