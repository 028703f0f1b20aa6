/*
 * Scene-wide MonoBehaviour that holds shared UI references and player settings, and offers NGUI
 * tween helpers, a timed button lock and Android back-key routing. Other code reaches it through
 * Instance, which finds the scene object on first use and caches it. The scale and position
 * helpers remove a tween already on the target before starting a new one, and each tween component
 * is destroyed on a timer once it has played. Update reads the scene state from SceneManager and
 * hands the back key to CPopupManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssignManager : MonoBehaviour
{
	public GameObject goCard;			// 카드 참조 오브젝트
	public GameObject goChip;			// 침 참조 오브젝트
	public GameObject goWinMoney;		// 딜러 옆 칩 돈
	public GameObject goPanelTopMenu;	// 샷클락 UI

	public int iListNum;	// Table 개수
	public int iJoinState;	// List 에서 챙겨둠
	public int iSceneNum;	// List 에서 챙겨둠

	public GameObject goTableList;	// 테이블 리스트 통째로 가지고 있는 오브젝트
	public GameObject goQuitPop;	// 팝업

	public bool bOption; // AniCommon - OnClickToggle
	public Vector3 vcNormal = new Vector3(1, 1, 1);
	public bool bVibration = true;		// AniCommon - OnClickToggle
	public bool bShowRankOn = true;

	public List<MS_TableOption> lTableOption = new List<MS_TableOption>();

	public UISprite spriteTable;

	public GameObject goTempBack;

	public GameObject[] goEmoticon;

	public Texture textureLoad;
	public Texture2D defaultAbleTexture;

	private static AssignManager _instance = null;

	public N_GameLVTopUI gameLVTopUI;	// 레벨 UI

	// 트위닝 
	public void SetTweenScale(GameObject go, float _time = 0.3f, bool bAlpha = false)
	{
		// With no TweenScale present the tween starts at once. Otherwise the else branch first
		// destroys the old one, so both paths grow the object from 0.1 to full size.
		if (go.GetComponent<TweenScale>() == null)
		{
			go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			TweenScale tweenScale = TweenScale.Begin(go, _time, new Vector3(1f, 1f, 1f));
			tweenScale.style = UITweener.Style.Once;

			// Curve values go past 1 at 80% of the time and then settle at 1, so the object
			// overshoots full size before it comes to rest.
			AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.8f, 1.20f), new Keyframe(1f, 1));
			tweenScale.animationCurve = animationCurve;
			// Removes the tween component as soon as its run ends.
			Destroy(tweenScale, tweenScale.duration);

			if (bAlpha == true)
			{
			}
			
			tweenScale.PlayForward();
		}
		else
		{
			DestroyImmediate(go.GetComponent<TweenScale>());
			
			go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			TweenScale tweenScale = TweenScale.Begin(go, _time, new Vector3(1f, 1f, 1f));
			tweenScale.style = UITweener.Style.Once;

			AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.8f, 1.20f), new Keyframe(1f, 1));
			tweenScale.animationCurve = animationCurve;
			Destroy(tweenScale, tweenScale.duration);

			if (bAlpha == true)
			{
				// Needs a SetAlpha component on the same object; SetAlphaPanel runs when the scale
				// tween finishes.
				tweenScale.AddOnFinished(go.GetComponent<SetAlpha>().SetAlphaPanel);
			}
			
			tweenScale.PlayForward();
		}
	}

	/// <summary>
	/// The button stays disabled until OnEnableButton turns it back on two seconds later.
	/// WaitForSeconds counts scaled time.
	/// </summary>
	public void EnableButton(UIButton _button)
	{
		_button.isEnabled = false;
		StartCoroutine(OnEnableButton(_button));
	}

	IEnumerator OnEnableButton(UIButton _button)
	{
		yield return new WaitForSeconds(2);
		_button.isEnabled = true;
		StopCoroutine("OnEnableButton");
	}

	// 트위닝 
	public void SetTweenScale2(GameObject go, float _time = 0.3f)
	{
		TweenScale tweenScale = TweenScale.Begin(go, _time, new Vector3(1.3f, 1.3f, 1.3f));
		tweenScale.style = UITweener.Style.Once;
		// Curve rises to 1 at half time and drops to 0 at the end, so the scale grows toward 1.3
		// and returns to its starting value.
		AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1f, -0.7f), new Keyframe(1f, 0));

		tweenScale.animationCurve = animationCurve;
		tweenScale.PlayForward();
		// Removed after one second whatever _time is.
		Destroy(tweenScale, 1f);
	}

	public void TweenDestroy()
	{
	}

	// 트위닝 
	public void SetTweenPosition(GameObject go, GameObject goPos)
	{
		if (go.GetComponent<TweenPosition>() == null)
		{
			// goPos's local position is used as go's local target, so both should share a parent
			// space.
			TweenPosition tweenPos = TweenPosition.Begin(go, 0.3f, goPos.transform.localPosition);
			Destroy(tweenPos, tweenPos.duration);
		}
		else
		{
			DestroyImmediate(go.GetComponent<TweenPosition>());
			TweenPosition tweenPos = TweenPosition.Begin(go, 0.3f, goPos.transform.localPosition);
			Destroy(tweenPos, tweenPos.duration);
		}
	}

	// 트위닝 
	public void SetTweenAnpha(GameObject go, float f1, float f2)
	{
		// Each call adds another TweenAlpha that fades from f1 to f2 over 0.3 s and is removed
		// after one second.
		TweenAlpha tweenAlpha = go.AddComponent<TweenAlpha>();

		tweenAlpha.from = f1;
		tweenAlpha.to = f2;
		tweenAlpha.duration = 0.3f;

		Destroy(tweenAlpha, 1f);
	}
		
	void Update()
	{
        // Android ESC 키 눌렀을 때
        if ( Input.GetKeyDown (KeyCode.Escape) )
		{
            // An open web view takes the key first. After that, every scene except Login ignores
            // the key while goTempBack is set.
            if ( CPopupManager.Instance.tryCloseWebView() == true )
                return;

            Debug.Log("Back key Down ! " + SceneManager.Instance._eSceneState);

            if ( SceneManager.Instance._eSceneState != SceneManager.eScene.Login && goTempBack != null )
                return;
				
			switch ( SceneManager.Instance._eSceneState )
			{
			case SceneManager.eScene.Login:
				Application.Quit();
				break;
				
			case SceneManager.eScene.CasinoLobby:
				CPopupManager.Instance.QuitPop();
				break;
			default:
				CPopupManager.Instance.OnRoomBack();
				break;
			}
		}
	}

	public static AssignManager Instance
	{
		get
		{
			if (!_instance)
			{
				// Unity's null check also treats a destroyed instance as missing, so a new lookup
				// runs. The getter returns null if no AssignManager is in the scene.
				_instance = FindObjectOfType(typeof(AssignManager)) as AssignManager;
			}
			return _instance;
		}
	}

}
