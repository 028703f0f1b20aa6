/*
 * Shows a game-level bar with the game name and level, slides three background sprites down in a
 * staggered tween and back up, and fills a gauge by points within the current level. showAni and
 * hideAni share the tweens array and the hideInterval coroutine, so each cancels the other's
 * pending work first. updateGage reads gamePoint and gameLv, so both should be set before it runs.
 * A level-up marker and a sliding message give extra feedback.
 */
using UnityEngine;
using System.Collections;

public class N_GameLVTopUI : MonoBehaviour {

	public Transform[] bgSpr;
	/// <summary>
	/// One tween slot per background sprite, sized for three to match moveDis.
	/// </summary>
	private Holoville.HOTween.Tweener[] tweens = new Holoville.HOTween.Tweener[3];
	/// <summary>
	/// Downward slide distance for each sprite index.
	/// </summary>
	private float[] moveDis = new float[]{114f,45f,24f};

	public Transform gLvUiPanel;
	public UILabel gameName;
	public UILabel gameLvLabel;
	public UISprite gameLvGage;
	public UIPanel panelLevelupEffect;			// 레벨업 이펙트 관련
	public GameObject objLevelEffect;			// 레벨업 이펙트 관련
	public int gameResultShowCnt = 30;
	public int boardGameResultShowCnt = 10;
	public int gameResultCnt = 0;
	private int _gameLv = 0;
	private long _gamePoint = 0;
	public Transform lvUpMsgPre;
	private float fExp;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Loops forever, showing and hiding the bar in a fixed cycle.
	/// </summary>
	IEnumerator test(){
		while (true) {			
			yield return new WaitForSeconds(2f);
			showAni();
			yield return new WaitForSeconds(0.3f);
			showAni();
			yield return new WaitForSeconds(0.3f);
			showAni();
			yield return new WaitForSeconds(2f);
			hideAni();
		}
	}

	public void setGameLvInfo(string p_gameName, int p_gameLv){


		if (string.IsNullOrEmpty (p_gameName)) {
			return;
		}

		gameName.text = p_gameName;
		gameLv = p_gameLv;

		gameName.transform.localScale = Vector3.one;
		// Scales the name down to fit 300 units; for example, a width of 400 gives 0.75.
		if (gameName.width > 300) {
			float fScale = 300 / (float)gameName.width;
			gameName.transform.localScale = gameName.transform.localScale * fScale;
		}
	}

	public int gameLv{
		get{
			// The getter turns 0 or less into 1 and stores it.
			if (_gameLv <= 0) {
				_gameLv = 1;
			}
			return _gameLv;
		}
		set{
			_gameLv = value;
			gameLvLabel.text = "Lv."+_gameLv;
		}
	}

	public long gamePoint{
		get{
			return _gamePoint;
		}
		set{
			_gamePoint = value;
		}
	}

	public void updateGage(){

		long needValue = 0;
		long startPoint = AndroidManager.Instance.sqlitemanager.GetGameLvStartPoint (gameLv);
		// For example, start 1000, end 3000 and points 1500 give 500 / 2000 = 0.25.
		long point = _gamePoint - startPoint;
		needValue = AndroidManager.Instance.sqlitemanager.GetGameLvEndPoint (gameLv) - startPoint;
		float per = point / (float)needValue;
		gameLvGage.fillAmount = per;
		LevelupEffect(per);

	}

	public void showAni(){
		StopCoroutine ("hideInterval");
		cleanTween ();
		float totalHideTime = 0.3f;
		int delayF = 0;
		// Runs in reverse, so the last sprite starts first; delays are 0, 0.15 and 0.3 s.
		for (int i=bgSpr.Length-1; i>=0; i--) {
			tweens [i] = HotweenAnimation.MoveTo (bgSpr [i], Vector3.down * moveDis[i], delayF * totalHideTime / 2f, totalHideTime, Holoville.HOTween.EaseType.EaseOutBack);
			delayF++;
		}
		updateGage ();
		// The bar hides itself after 6 s unless another show or hide restarts the timer.
		StartCoroutine ("hideInterval");
	}

	public void showLvUpMsg(){
		Transform lUpMsg = GameObject.Instantiate (lvUpMsgPre) as Transform;
		lUpMsg.parent = gLvUiPanel;
		lUpMsg.localScale = Vector3.one;
		lUpMsg.localPosition = new Vector3(-1200, -150, 0);
		// The bonus is divided by 1000 before display.
		lUpMsg.Find ("Label").GetComponent<UILabel> ().text = "EXP: " + GameManager.Instance.ToStringMoney (AndroidManager.Instance.sqlitemanager.GetGameLvBonusPoint (gameLv)/1000, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		GameObject.Destroy (lUpMsg.gameObject, 4f);
		// Slides in to x 0 over 0.5 s, slides out after 3.5 s, and is destroyed at 4 s.
		HotweenAnimation.MoveTo (lUpMsg, Vector3.up * -150, 0, 0.5f, Holoville.HOTween.EaseType.EaseOutQuart);
		HotweenAnimation.MoveTo (lUpMsg, new Vector3(1200, -150, 0), 3.5f, 0.5f, Holoville.HOTween.EaseType.EaseOutBack);
	}

	private void cleanTween(){
		for (int i=0; i<tweens.Length; i++) {
			if(tweens[i] != null){
				HotweenAnimation.DestoryAnimation(tweens[i]);
			}
			tweens[i] = null;
			
		}
	}

	IEnumerator hideInterval(){
		yield return new WaitForSeconds(6);
		hideAni ();
	}

	public void hideAni(){
		StopCoroutine ("hideInterval");
		cleanTween ();
		float totalHideTime = 0.3f;
		int delayF = 0;
		for (int i=0; i<bgSpr.Length; i++) {
			tweens [i] = HotweenAnimation.MoveTo (bgSpr [i], Vector3.zero, delayF * totalHideTime / 2f, totalHideTime, Holoville.HOTween.EaseType.EaseOutBack);
			delayF++;
		}

	}

	public void setHideAll(){

		StopAllCoroutines ();
		for (int i=0; i<bgSpr.Length; i++) {
			bgSpr [i].localPosition = Vector3.zero;
			
		}

	}

	private void LevelupEffect(float fPer)
	{		
		// The effect plays only when the fill has changed since the last call.
		if (fExp == fPer) return;

		fExp = fPer;		
		panelLevelupEffect.alpha = 1f;

		// Places the marker from x 0 to x 170 along the gauge.
		float fPosX = 170f * fPer;
		objLevelEffect.SetActive (true);
		objLevelEffect.transform.localPosition = new Vector3(fPosX, 0f, 0f);
		StartCoroutine ("HideLevelupEffect");
	}

	private IEnumerator HideLevelupEffect()
	{
		yield return new WaitForSeconds (1f);
		AssignManager.Instance.SetTweenAnpha(panelLevelupEffect.gameObject, 1f, 0f);

		yield return new WaitForSeconds (1f);
		objLevelEffect.SetActive (false);
		yield break;
	}
}
