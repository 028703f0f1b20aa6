/*
 * Plays the big-win or jackpot celebration. A counter rolls up to the won amount while Spine
 * animations step through win tiers, and then a collect button, plus a share toggle for some win
 * types, appears. initData must fill the fields before Start, which passes them to showAchieve to
 * pick the tier count from bit flags. showBigWinProInterval drives the count, onSkip jumps to the
 * end state, and onCollect credits or hands off the money and closes.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using Holoville.HOTween;

public class CPopupBigwin : CPopupBase {

	public SkeletonAnimation bigwinAni;
	
	public tk2dTextMesh bonusTxt;
	
	public N_UITKTextNumUpdater gainMoneyTxt;
	
	public tk2dUIToggleControl shareToggleBt;
	public GameObject collectUIObj;
	public Transform collectBt;
	
	public Transform moneyAniTran;
	
	N_SoundPlayer sndPlayer;
	
	/// <summary>
	/// Count thresholds per tier. Entry 0 stays 0, so the first tier plays as soon as the count is
	/// above zero.
	/// </summary>
	private long[] moneyGrade;

	static string[] jackpotAniNames = {"jackpot"};
	static string[] bigWinAniNames = {"bigwin","superwin","megawin","ultrawin"};
	
	public ushort shareType;
	ushort p_shareType;
	public long winMoney;
	bool isJackpot;
	public string szShareKey;
	
	/// <summary>
	/// Seconds of counting per tier. A count lasts the sum of the first disCnt entries, for example
	/// 16 s for four tiers.
	/// </summary>
	float[] binWinMoneyUpTime = {4f,4f,4f,4f};
	
	bool isSkip;
	
	long lBonusMoney;
	long nBonusCnt;
	
	float[] moneyTxtScales = {1.2f,1.4f,1.6f};
	
	Vector3 moneyEffPos = new Vector3(0,-75.8f,0);
	
	long totalBet;
	int disCnt;
	
	Tweener tweener;

	AudioSource sndSource;
	
	public GameObject skipBtObj;
	bool isMoneyEffSetPos;
	
	PanelTopUIMenu scrTopMenu;
	
	// Use this for initialization
	void Start () {
		sndPlayer = GetComponent<N_SoundPlayer>();
		
		collectUIObj.SetActive(false);
		
		moneyAniTran.localPosition = new Vector3(0,-100,moneyAniTran.localPosition.z);
		
		showAchieve(shareType , winMoney , lBonusMoney, nBonusCnt , szShareKey);
 		
		if(LobbyManager.Instance.bGuest){
			collectBt.localPosition = new Vector3(collectBt.localPosition.x,2.65f,collectBt.localPosition.z);
			shareToggleBt.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public ushort GetShareType(){return p_shareType;}
	
	/// <summary>
	/// The bonus count uses integer division by 100, so 250 becomes 2.
	/// </summary>
	public void initData(ushort p_shareType, long lWinMoney ,long p_lBonusMoney , long p_nBonusCnt , string strKey , bool p_isSkip = false , long p_totalBet = 0 ){
		isSkip = p_isSkip ;
		shareType = p_shareType;
		this.p_shareType = p_shareType ;
		winMoney = lWinMoney ;
		szShareKey = strKey ;
		lBonusMoney = p_lBonusMoney;
		nBonusCnt = p_nBonusCnt/100;
		totalBet = p_totalBet;
	}
	
	public void showAchieve(ushort p_shareType, long lWinMoney  , long lBonusMoney , long nBonusCnt ,string strKey){
		Debug.Log("showAchieve lWinMoney " + lWinMoney + " p_shareType " + p_shareType.ToString() );
		if( lWinMoney == 0 ){
			CPopupManager.Instance.ShowMessageOk("Achieve Money is 0 ! ", null , 0 );
			N_AchieveManager.Instance.OnCloseIdxBigWin();
			onClose();
		}
		
		bonusTxt.text = "$" + lBonusMoney + " x " + nBonusCnt + " VIP BONUS";
		
		// Hides the shared overlay while this popup is up. OnDestroy sets its alpha back to 1.
		PopupManager.Instance.goAlpha.GetComponent<UISprite>().alpha = 0f;
		
		moneyGrade = new long[4];
		
		shareType = p_shareType;
		this.p_shareType = p_shareType ;
		winMoney = lWinMoney ;
		szShareKey = strKey ;
		
		// The public shareType is rewritten here, to 4 or, for jackpots, to 2. p_shareType keeps
		// the passed-in flags, which GetShareType and the share checks read.
		shareType = 4;
		
		// The first matching flag wins: 4 or 4096 give one tier, 8192 two, 16384 three and 32768
		// four. Jackpot flags 2, 256, 512, 1024 and 2048 give a single jackpot tier. These tier
		// counts stay within the four-entry arrays, and jackpots use only index 0 of
		// jackpotAniNames.
		if( (p_shareType & 4) > 0 ) {
			initMoneyGrade(lWinMoney , 1);
			showBigWinPro();
		}else if( (p_shareType & 4096) > 0 ) {
			initMoneyGrade(lWinMoney , 1);
			showBigWinPro();
		}else if( (p_shareType & 8192) > 0 ) {
			initMoneyGrade(lWinMoney , 2);
			showBigWinPro();
		}else if( (p_shareType & 16384) > 0 ) {
			initMoneyGrade(lWinMoney , 3);
			showBigWinPro();
		}else if( (p_shareType & 32768) > 0 ) {
			initMoneyGrade(lWinMoney , 4);
			showBigWinPro();
		}
		else if( (p_shareType & 2) > 0
				|| (p_shareType & 256) > 0
				|| (p_shareType & 512) > 0
				|| (p_shareType & 1024) > 0
				|| (p_shareType & 2048) > 0
				){
			shareType = 2 ;
			isJackpot = true ;
			initMoneyGrade(lWinMoney , 1);
			showBigWinPro();
		}else {
			CPopupManager.Instance.ShowMessageOk("Achieve Not Handled  ! " + p_shareType, null , 0 );
			N_AchieveManager.Instance.OnCloseIdxBigWin();
			onClose();
		}
	}
	
	void achieveSkip(){
		showBigwinAni(0);
		gainMoneyTxt.setLabelLongWithOrigin(winMoney);
		skipBtObj.SetActive(false);
		
		// The share toggle shows only for flags 2, 512, 1024, 2048, 16384 and 32768, with the
		// collect button moved lower. The same test is repeated in showBigWinProInterval and
		// onSkip.
		if(!LobbyManager.Instance.bGuest){
			if( (p_shareType & 2) > 0
			|| (p_shareType & 512) > 0
			|| (p_shareType & 1024) > 0
			|| (p_shareType & 2048) > 0
			|| (p_shareType & 16384) > 0
			|| (p_shareType & 32768) > 0 ){
				collectBt.localPosition = new Vector3(collectBt.localPosition.x,-16.9f,collectBt.localPosition.z);
				shareToggleBt.gameObject.SetActive(true);
			}else{
				collectBt.localPosition = new Vector3(collectBt.localPosition.x,2.65f,collectBt.localPosition.z);
				shareToggleBt.gameObject.SetActive(false);
			}
			
		}
		
		collectUIObj.SetActive(true);
	}
	
	void initMoneyGrade(long lWinMoney , int p_disCnt){
		// Integer division splits the win evenly. For example, 1000 over 4 tiers gives thresholds
		// 0, 250, 500 and 750, and 1001 still gives steps of 250.
		long tBinWinMoney = lWinMoney/p_disCnt;
		disCnt = p_disCnt;
		
		for(int i = 1 ; i < p_disCnt ; i++){
			moneyGrade[i] = tBinWinMoney*i;
		}
	}
	
	void showBigWinPro(){
		StartCoroutine("showBigWinProInterval");
	}
	
	IEnumerator showBigWinProInterval(){
		sndSource = sndPlayer.playSound(0);
		
		gainMoneyTxt.longValue = 0;
		gainMoneyTxt.originalValue = 0;
		float moneyUpTime = 0;
		
		for( int i = 0 ; i < disCnt ; i++ ){
			moneyUpTime += binWinMoneyUpTime[i];
		}
		
		// Tweens the label from 0 to winMoney over moneyUpTime. The loops below poll its longValue
		// once per frame.
		gainMoneyTxt.setLabelLongTextTween(winMoney , 0 , moneyUpTime , false);
		
		int tDisCnt = 0;
		int preDisCnt = tDisCnt;

		// At most one tier advances per frame, so even a fast count plays every tier's animation
		// in order.
		while(tDisCnt < disCnt){
			if(gainMoneyTxt.longValue > moneyGrade[tDisCnt]){
				showBigwinAni(tDisCnt);
				
				tDisCnt++;
			}
			yield return 0;
		}
		while(winMoney > gainMoneyTxt.longValue){
			yield return 0;
		}
		
		skipBtObj.SetActive(false);
		
		if(!LobbyManager.Instance.bGuest){
			if( (p_shareType & 2) > 0
			|| (p_shareType & 512) > 0
			|| (p_shareType & 1024) > 0
			|| (p_shareType & 2048) > 0
			|| (p_shareType & 16384) > 0
			|| (p_shareType & 32768) > 0 ){
				collectBt.localPosition = new Vector3(collectBt.localPosition.x,-16.9f,collectBt.localPosition.z);
				shareToggleBt.gameObject.SetActive(true);
			}else{
				collectBt.localPosition = new Vector3(collectBt.localPosition.x,2.65f,collectBt.localPosition.z);
				shareToggleBt.gameObject.SetActive(false);
			}
		}

		collectUIObj.SetActive(true);
		// Destroying this AudioSource stops the sound started at the beginning before the finish
		// sound plays.
		if( sndSource != null ){
			GameObject.Destroy( sndSource );
		}
		sndPlayer.playSound(5);
	}
	
	void showBigwinAni(int p_state){
		if(tweener != null){
			HotweenAnimation.DestoryAnimation(tweener);
		}
		
		if(isJackpot){
			bigwinAni.state.SetAnimation(0, jackpotAniNames[p_state], false);
			// The loop animation is queued to begin once the one-shot tier animation ends.
			bigwinAni.state.AddAnimation(0 , jackpotAniNames[p_state] + "_loop" , true,0);
		}else{
			if(p_state >= 2){
				// From the third tier on, the amount slides from y -100, set in Start, up to 0
				// over one second. The previous tween is killed above, so slides never overlap.
				tweener = HotweenAnimation.MoveTo (moneyAniTran , new Vector3(0,0,moneyAniTran.localPosition.z) , 0 , 1.0f ,  Holoville.HOTween.EaseType.AnimationCurve );
			}
			bigwinAni.state.SetAnimation(0, bigWinAniNames[p_state], false);
			bigwinAni.state.AddAnimation(0 , bigWinAniNames[p_state] + "_loop" , true,0);
			if(p_state > 0) sndPlayer.playSound(6);
		}
	}
	
	void OnDestroy(){
		if( sndSource != null ){
			GameObject.Destroy( sndSource );
		}
		
		PopupManager.Instance.goAlpha.GetComponent<UISprite>().alpha = 1f;
	}
	
	public void onCollect(tk2dUIItem p_item){
		// Disabling the collider blocks a second collect.
		p_item.GetComponent<Collider>().enabled = false;
		
		if( shareToggleBt.gameObject.activeSelf && shareToggleBt.IsOn && !LobbyManager.Instance.bGuest ){
			// Share errors are swallowed so that collecting still goes on.
			try{
				GameManager.Instance.OnFacebookFeed(this);
			}catch(System.Exception){
			}
		}
		
		// On a skipped popup, a jackpot is added straight to the local account with no coin
		// effect, and a big win simply closes.
		if(isSkip == true){
			if( isJackpot ) {
				GlobalData.userTotalAccount += winMoney ;
				GlobalData.updateTopMenuMoney();
				N_AchieveManager.Instance.OnCloseIdxJackpot();
			} else {
				N_AchieveManager.Instance.OnCloseIdxBigWin();
			}
			onClose();
			return;
		}
		

		
		// In this slot scene, a jackpot goes to the bonus game together with the bet and closes
		// through Close, without the achievement-manager call.
		if( SceneManager.Instance._eSceneState == SceneManager.eScene.MadnessOfSolleviaSlot && isJackpot){ 
			GameObject.FindObjectOfType<SolleviaBonusGame>().ClickJackpotCollect(winMoney, totalBet);
			Close();
			return;
		}
		showCointEffect(winMoney);
	}
	
	public void onSkip(tk2dUIItem p_item){
		// Stops the count, then shows the last tier and the full amount at once.
		StopCoroutine("showBigWinProInterval");
		
		showBigwinAni(disCnt-1);
		
		p_item.GetComponent<Collider>().enabled = false;
		
		gainMoneyTxt.setLabelLongWithOrigin(winMoney);
		
		if(!LobbyManager.Instance.bGuest){
			if( (p_shareType & 2) > 0
			|| (p_shareType & 512) > 0
			|| (p_shareType & 1024) > 0
			|| (p_shareType & 2048) > 0
			|| (p_shareType & 16384) > 0
			|| (p_shareType & 32768) > 0 ){
				collectBt.localPosition = new Vector3(collectBt.localPosition.x,-16.9f,collectBt.localPosition.z);
				shareToggleBt.gameObject.SetActive(true);
			}else{
				collectBt.localPosition = new Vector3(collectBt.localPosition.x,2.65f,collectBt.localPosition.z);
				shareToggleBt.gameObject.SetActive(false);
			}
		}

		collectUIObj.SetActive(true);
		if( sndSource != null ){
			GameObject.Destroy( sndSource );
		}
		sndPlayer.playSound(5);
	}
	
	public void showCointEffect(long p_gainMoney){
		StartCoroutine("MoneyEffect" , p_gainMoney );
	}
	
 	IEnumerator MoneyEffect(long earn){

 		// Jackpots pass the amount as the second argument, and big wins pass it as the first.
 		if( isJackpot ) {
			CPopupManager.Instance.showEarnMoneyCoinEff( 0 , earn , totalBet );
		} else {
			CPopupManager.Instance.showEarnMoneyCoinEff( earn , 0 , totalBet );
		}
 		
 		if( isJackpot ) {
			N_AchieveManager.Instance.OnCloseIdxJackpot();
		} else {
			N_AchieveManager.Instance.OnCloseIdxBigWin();
		}
 		
		yield return 0;
		
		onClose();
	}
}
