/*
 * Holds one ranking row: rank, photo, nickname, points and prize, plus a highlight for the local
 * player's row.
 */
using UnityEngine;

public class SocailPaymentUser : MonoBehaviour 
{
	public UILabel			_lblRanking;			// 등수
	public UITexture		_texPhoto;				// 사진
	public N_SysFontText	_lblNickName;			// 별명
	public UILabel			_lblPoint;				// 점수
	public UILabel			_lblPrize;				// 상금
	public GameObject		_objMyBG;				// 내 아이디 배경페이크

	void Start () 
	{
	}
	
	/// <summary>
	/// Clears every field and hides the highlight, so a reused row shows nothing from an earlier
	/// fill.
	/// </summary>
	public void InitUser()
	{
		_lblRanking.text =  string.Empty;
		_texPhoto.mainTexture = null;
		_lblNickName.Text =  string.Empty;
		_lblPoint.text =  string.Empty;
		_lblPrize.text =  string.Empty;
		_lblRanking.text = string.Empty;
		_objMyBG.SetActive(false);
	}

	/// <summary>
	/// The prize is formatted as money, and the points are shown as a plain number.
	/// </summary>
	public void SetUser(int iRanking, Texture tex, string strNick, long lPoint, long lPrize)
	{
		_lblRanking.text = iRanking.ToString();
		_texPhoto.mainTexture = tex;
		_lblNickName.Text = strNick;
		_lblPoint.text = lPoint.ToString();
		_lblPrize.text = GameManager.Instance.ToStringMoney(lPrize,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}
	
	// 내 닉네임
	public void SetMyBg()
	{
		_objMyBG.SetActive(true);
	}
}
