/*
 * Shows a points-payment ranking popup that closes itself after ten seconds or when OnClose is
 * called. Rows are filled by rank, each prize is kept by rank, and the local player's prize is
 * sent to _objSocialSlot on close.
 */
using UnityEngine;
using System.Collections;

public class SocialPayment : MonoBehaviour {

	public SocailPaymentUser[] 		sUser;
	public GameObject				_objSocialSlot;

	private UIScrollView		rankListView;
	
	void OnEnable()
	{
		AudioManager.Instance.SetSound((int)eSLOT_SOUND.eSLOT_SOUND_DOUBLE_UP_PURPLE);

		// Started under its name so that OnClose can stop it.
		StartCoroutine("IEOpenDelayTime");

		// The scroll view is looked up, and reset to the top, only while the cached reference is
		// still empty.
		if (rankListView == null)
		{
			Transform rankList = transform.Find("rankList");
			
			if (rankList != null)
			{
				rankListView = rankList.GetComponent<UIScrollView>();
				
				if (rankListView != null)
				{
					rankListView.SetDragAmount(0.0f, 0.0f, false);	// top
				}
			}
		}
	}
	
	IEnumerator IEOpenDelayTime()
	{
		yield return new WaitForSeconds(10.0f);
		
		OnClose();
	}

	public void OnClose()
	{
		long lData = 0;

		// Rank 3 sends _lMoney[2]; a rank of 0 sends 0.
		if(_iMyRanking > 0)
			lData = _lMoney[_iMyRanking - 1];

		// Resetting the rank afterward keeps a later close from reporting the same prize again.
		_objSocialSlot.SendMessage("OnClosePointPayment", lData);
		
		_iMyRanking = 0;

		StopCoroutine("IEOpenDelayTime");	
		gameObject.SetActive(false);
	}
	
	// 초기화
	public void InitPaymentUser()
	{
		// Resets only the first six rows; InitPaymentUserLength resets every row.
		for(int i=0; i<6; ++i)
		{
			sUser[i].InitUser();
			sUser[i].gameObject.SetActive(false);
		}
	}
	
	public void InitPaymentUserLength()
	{
		for(int i=0; i<sUser.Length; ++i)
		{
			sUser[i].InitUser();
			sUser[i].gameObject.SetActive(false);
		}
	}
	
	// 유저 정보 적용
	public void SetPaymentUser(int iRanking, Texture tex, string strNick, long lPoint, long lPrize)
	{
		Debug.Log("iRanking "+iRanking);
		// Rank r uses row r-1; a rank of 0 or below is ignored.
		if(iRanking > 0)
		{
			sUser[iRanking - 1].gameObject.SetActive(true);
			sUser[iRanking - 1].SetUser(iRanking, tex, strNick, lPoint, lPrize);
			
			_lMoney[iRanking - 1] = lPrize;
		}
	}

	int _iMyRanking;
	long[] _lMoney = new long[12];

	// 내 이름
	public void SetMeRanking(int iRanking)
	{
		sUser[iRanking - 1].SetMyBg();
		_iMyRanking = iRanking;

		// Ranks above 6 scroll the list to the bottom so the player's row can be seen.
		if(iRanking > 6)
			rankListView.SetDragAmount(0f, 1f, false);
	}
}
