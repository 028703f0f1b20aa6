/// <summary> 
///	@file N_TournamentResultPop.cs 
///	@content 토너먼트 결과 팝업
/// @date    2018-05-2910:20:28
/// </summary>
using UnityEngine;
using Holoville.HOTween;

public class N_TournamentResultPop : CPopupBase {
	
	public 	SysFontText[]			txts;
	public	Transform				moneyAniTran;

	public 	MPSC_SL_TOUR_RESULT		resultPck;

	#region 교체시 지우는 부분
	
	public N_TournamentUserProfile	myProfile;				//본인 프로필
	public N_TournamentUserProfile[]topProfile;				//상위 프로필

	public GameObject				collectBtObj;			//상금 모으기
	#endregion
	
	public GameObject[]				bgAnis;					//상금여부에 따른 배경 아이템
	
	#region 일반 팝업 정형화
	protected override void onShow()
	{
		txts[0].Text = StringPack.STRING_TOURNAMENT_NO_RANK;
		txts[1].Text = StringPack.STRING_TOURNA_RESULT_MSGS [0];

		// Start 100 units below so the tween raises the money panel into place.
		moneyAniTran.localPosition = new Vector3(0, -100, moneyAniTran.localPosition.z);

		HotweenAnimation.MoveTo (moneyAniTran, new Vector3(0, 0, moneyAniTran.localPosition.z), 0, 1, EaseType.EaseInStrong );

		initView();

		GetComponent<N_SoundPlayer>().playSound(0);

		base.onShow();
	}
	
	/// <summary>
	/// 상위 이등까지 화면에 입력
	/// </summary>
	public void initView()
	{
		myProfile.setUserInfo(resultPck.rUserRank);

		// Index 0 of bgAnis is the no-prize background, 1 the prize background, chosen by whether
		// the reward is zero.
		N_Utils.setObjActiveInArr (bgAnis, resultPck.rUserRank.n64TourReward == 0 ? 0 : 1);
		
		collectBtObj.SetActive(resultPck.rUserRank.n64TourReward == 0 ? false : true);

		for(int i=0; i<topProfile.Length; i++)
		{
			// topProfile and userTopInfo are matched by index, so userTopInfo must hold at least
			// topProfile.Length entries.
			topProfile[i].setUserInfo(resultPck.userTopInfo[i]);
		}
	}
	#endregion

	public void onClickClose()
	{
		Close();
	}
	
	/// <summary>
	/// 상금 모으기
	/// </summary>
	public void onClickCollect()
	{
		Close();
	}
}
