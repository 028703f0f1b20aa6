using UnityEngine;

/// <summary>
/// One seat at the blackjack table: the player's picture, name, chips on the table and social
/// points, and the emoticons they send.
/// </summary>
public class BJUserProfile : MonoBehaviour
{
	public Renderer userPic;
	public Material picMaterial;
	public Material defaultPic;
	public tk2dTextMesh nameTxt;
	public tk2dTextMesh accountTxt;
	public tk2dTextMesh pointTxt;
	// Shown while the seat is taken.
	public GameObject profileObj;

	public MS_SeatData userData;
	long _userAccount;
	CPopEmoticon popemo;

	public int userNo
	{
		get { return userData != null ? userData.nUserNo : 0; }
	}

	/// <summary>
	/// The player's chips at the table; the label follows.
	/// </summary>
	public long userAccount
	{
		get { return _userAccount; }
		set
		{
			_userAccount = value;
			accountTxt.text = GameManager.Instance.ToStringMoney(_userAccount, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
	}

	// A seat is taken when it has a user and one of the seated state bits.
	public void setUserProfile(MS_SeatData p_data)
	{
		userData = p_data;
		bool isSeated = p_data != null && p_data.nUserNo != 0 && (p_data.dwSeatState & 0xe) > 0;
		profileObj.SetActive(isSeated);
		if (!isSeated)
		{
			userPic.material = defaultPic;
			return;
		}
		nameTxt.text = p_data.osNickName;
		userAccount = p_data.n64InplayMoney;
	}

	public void setSocialPoint(long p_point)
	{
		pointTxt.text = GameManager.Instance.ToStringMoney(p_point, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void setPicTexture(Texture2D p_texture)
	{
		if (p_texture != null)
		{
			userPic.material = picMaterial;
			userPic.material.mainTexture = p_texture;
		}
		else
		{
			userPic.material = defaultPic;
		}
	}

	public void SetEmoticon(string sprName)
	{
		if (popemo != null)
			popemo.DestroyNow();
		popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
		popemo.OnClose += (CPopupBase obj) => { popemo = null; };
		popemo.Show();
	}
}
