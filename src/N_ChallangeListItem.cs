/*
 * Fills one challenge ranking row from a ChallangeListItemData by finding child objects by name
 * and setting their text and sprites. The player's own row uses the local level, VIP level and
 * cached profile texture, while other rows load their photo only on the first onItemView call.
 * challangePop supplies the VIP sprite collection, so it must be set before setItem is called.
 */
using System;
using UnityEngine;

public class N_ChallangeListItem : MonoBehaviour
{
	private Transform tk2dblock;

	public N_ChallangePop challangePop;
	private ChallangeListItemData data;

    /// <summary>
    /// Set once a photo is in place or a load has started, so onItemView loads at most once.
    /// </summary>
    private bool isPhotoLoaded = false;
    
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void showAccount()
	{
		PopupManager.Instance.showUserAccount(data.userId, gameObject);
	}

	public void setItem(ChallangeListItemData p_data)
	{
	    data = p_data;
	    Transform tRoot = transform;

        // 사진
        Renderer renderer = ((Transform)transform.Find("pic")).GetComponent<Renderer>();

        ((Transform)tRoot.Find("vip")).GetComponent<tk2dSprite>().Collection = challangePop.vipSprCollection;

	    // The own row is recognized by comparing userId with the logged-in user's number; marking
	    // it loaded keeps onItemView from replacing the profile texture.
	    if (p_data.userId == GlobalData.g_iUSN) {
	        ((Transform)tRoot.Find("bg")).GetComponent<tk2dSlicedSprite>().SetSprite("popup_challenge_bar_me");
	        ((Transform)tRoot.Find("lv")).GetComponent<tk2dTextMesh>().text = "Lv. " + GlobalData.g_bLevel;
	        ((Transform)tRoot.Find("vip")).GetComponent<tk2dSprite>().SetSprite("popup_vip" + (GlobalData.userVipLv + 1));

            isPhotoLoaded = true;

            Shader s = Shader.Find("tk2d/BlendVertexColor");
            Material m = new Material(s);
            renderer.material = m;

            renderer.material.mainTexture = LobbyManager.Instance.tUserProfile;
        } else {
            ((Transform)tRoot.Find("lv")).GetComponent<tk2dTextMesh>().text = "Lv. " + p_data.level;
            ((Transform)tRoot.Find("vip")).GetComponent<tk2dSprite>().SetSprite("popup_vip" + p_data.vipLevel);
        }  

        // The rank decoration can be null, so the scale is set only when one is attached.
        Transform tRankPre = CPopupManager.Instance.attachRankPre(renderer.transform, new Vector3(-0.014f, 0.445f, -0.01f), p_data.rankNum);
        if (tRankPre != null) {
            tRankPre.localScale = new Vector3(0.01449275f, 0.01449275f, 1);
        }
        ((Transform)tRoot.Find("rank")).GetComponent<tk2dTextMesh>().text = p_data.rank;
        ((Transform)tRoot.Find("name")).GetComponent<SysFontText>().Text = p_data.name;

        // 최고 점수면 점수 위에 BIGGEST WIN 추가
        if (p_data.winType == 0) {			// 점수
			((Transform)tRoot.Find("score")).GetComponent<tk2dTextMesh>().text = String.Format("$ {0:N0}", p_data.score);
            ((Transform)tRoot.Find("winType")).GetComponent<tk2dSprite>().SetSprite("popup_challenge_bar_chipswin");
		} else {
			((Transform)tRoot.Find("score")).GetComponent<tk2dTextMesh>().text = String.Format("{0:N0}", p_data.score);
            ((Transform)tRoot.Find("winType")).GetComponent<tk2dSprite>().SetSprite("popup_challenge_bar_beggistWin");
		}

        ((Transform)tRoot.Find("reward")).GetComponent<tk2dTextMesh>().text = String.Format("$ {0:N0}", p_data.reward);

        // Ranks up to 3 pick a numbered sprite such as the one ending in rank2; any other rank
        // hides the object.
        if (p_data.rankNum <= 3)
        {
            ((Transform)tRoot.Find("highRankSpr")).GetComponent<tk2dSprite>().SetSprite("g_popup_challenge_bar_rank" + p_data.rankNum);
        }
        else
        {
            ((Transform)tRoot.Find("highRankSpr")).gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// The flag is set before the asynchronous load starts, so repeated calls while it runs start
    /// no second load, and a failed load is not retried.
    /// </summary>
    public void onItemView() {
        if (isPhotoLoaded || data == null) {
            return;
        }

        isPhotoLoaded = true;

	    StartCoroutine(AndroidManager.Instance.mgasclient.LoadTexture(
	        data.photoUrl,
	        string.Empty,
	        (MGASClient.RESULT result, string aText, Texture2D aTexture) => {
	            setPicTexture(aTexture);
	        }
	    ));
    }

    // 사진
    public void setPicTexture(Texture2D p_texture) {
        Renderer renderer = ((Transform)transform.Find("pic")).GetComponent<Renderer>();

        // A null texture leaves the current material as it is.
        if (p_texture != null) {
            Shader s = Shader.Find("tk2d/BlendVertexColor");
            Material m = new Material(s);
            renderer.material = m;
            renderer.material.mainTexture = p_texture;
        }
    }

    /// <summary>
    /// Raises the popup camera's depth by one on each call and destroys the blocking object if one
    /// is set.
    /// </summary>
    public void OnCloseProfilePop()
    {
        ((Transform)CPopupManager.Instance.transform.Find("tk2dCamera")).GetComponent<tk2dCamera>().GetComponent<Camera>().depth = ((Transform)CPopupManager.Instance.transform.Find("tk2dCamera")).GetComponent<tk2dCamera>().GetComponent<Camera>().depth + 1;
        if (tk2dblock != null) {
            Destroy(((Component)tk2dblock).gameObject);
        }
        tk2dblock = null;
    }
}

/// <summary>
/// Plain data for one row; rank is the displayed text, while rankNum chooses the sprites and the
/// rank decoration.
/// </summary>
public class ChallangeListItemData
{
	public string name;
	public string rank;
    public int rankNum;
    public string photoUrl;
	/// <summary>
	/// Shown with group separators; for example, 1234567 appears as "$ 1,234,567" for winType 0
	/// under an English culture.
	/// </summary>
	public long score;
	/// <summary>
	/// 0 shows the score with a dollar sign and the chips-win label; any other value shows the
	/// biggest-win label.
	/// </summary>
	public int winType;
    public long reward;

	public int level;
	public int vipLevel;
	public int userId;
}
