/*
 * Animates a three-line bonus popup in which the time bonus, then the game-level bonus, then their
 * sum count up on labels one after another. A chain of coroutines drives it, each starting the
 * next. Show stores the two amounts in fields so the later steps and the OK handler can read them,
 * and alldone marks that the whole chain has run. Pressing OK early stops the chain, shows the
 * final numbers and closes after a pause; pressing it once alldone is set closes at once and calls
 * the close callback.
 */
using UnityEngine;
using System.Collections;


public class PopupTimeBonus : MonoBehaviour {
	public UnityEngine.GameObject timeBonus;
	public UnityEngine.GameObject gameLevelBonus;
	public UnityEngine.GameObject totalBonus;

	private OnCBEvent onClose;
	private long lTimeBonus;
	private long lGameLevelBonus;

	private bool alldone;
	
	/// <summary>
	/// Show must come before any animation. All three labels are zeroed first so numbers from an
	/// earlier showing never appear, and the 0.8-second wait lets the time bonus tween play before
	/// the next step.
	/// </summary>
	public void Show( long lTimeBonus, long lGameLevelBonus, OnCBEvent onClose ) {
		this.onClose = onClose;

		this.lTimeBonus = lTimeBonus;
		this.lGameLevelBonus = lGameLevelBonus;
		transform.Find("Contents/description").gameObject.GetComponent<N_SysFontText>().Text = StringPack.STRING_POPUP_TIME_BONUS_DESC;
		timeBonus.GetComponent<N_UILabelSetter>().originalValue = 0;
		timeBonus.GetComponent<N_UILabelSetter>().longValue = 0;
		timeBonus.GetComponent<UILabel>().text = "$ 0";
		gameLevelBonus.GetComponent<N_UILabelSetter>().originalValue = 0;
		gameLevelBonus.GetComponent<N_UILabelSetter>().longValue = 0;
		gameLevelBonus.GetComponent<UILabel>().text = "$ 0";
		totalBonus.GetComponent<N_UILabelSetter>().originalValue = 0;
		totalBonus.GetComponent<N_UILabelSetter>().longValue = 0;
		totalBonus.GetComponent<UILabel>().text = "$ 0";

		// 타임 보너스 표시
		timeBonus.GetComponent<N_UILabelSetter>().setLabelLongTextTween(lTimeBonus, 0, 0.3f);
		StartCoroutine( OnShowTimeBonus( 0.8f ) );
	}

	private IEnumerator OnShowTimeBonus( float delay ) {
		if ( delay > 0f ) {
			yield return new WaitForSeconds(delay);
		}

		// With a level bonus of 0 its label stays at "$ 0" and the total waits 0.5 s. Otherwise
		// the level tween gets 0.3 and the total waits 0.8 s, so the total starts 1.6 s after Show
		// and alldone is set at 1.9 s (1.6 s in the zero case).
		delay = 0.3f;

		if ( lGameLevelBonus == 0 ) {
			delay = 0.5f;
		} else {
			// 레벨 보너스 표시
			gameLevelBonus.GetComponent<N_UILabelSetter>().setLabelLongTextTween(lGameLevelBonus, 0, delay);
			delay += 0.5f;
		}

		StartCoroutine( OnShowGameLevelBonus( delay ) );
	}

	private IEnumerator OnShowGameLevelBonus( float delay ) {
		yield return new WaitForSeconds(delay);

		totalBonus.GetComponent<N_UILabelSetter>().setLabelLongTextTween(lTimeBonus+lGameLevelBonus, 0, 0.3f);
		StartCoroutine( EnableOKBtn() );
	}

	private IEnumerator EnableOKBtn() {
		yield return new WaitForSeconds(0.3f);

		alldone = true;
	}

	/// <summary>
	/// The button is disabled on entry so a second press cannot run a close path twice. Both close
	/// paths turn it back on after hiding the popup, and the immediate path also clears alldone so
	/// the next Show starts from the early-press state.
	/// </summary>
	public void OnBtnOK() {
		transform.Find("Btn_Ok").gameObject.GetComponent<UIButton>().enabled = false;
		
		if ( !alldone ) {
			StopAllCoroutines();
			timeBonus.GetComponent<N_UILabelSetter>().setLabelLong(lTimeBonus);
			AndroidManager.Instance.NSLog ( "PopupTimeBonus OnBtnOK -  > lGameLevelBonus : " + lGameLevelBonus );

			// A zero level bonus keeps the "$ 0" written by Show.
			if ( lGameLevelBonus > 0 ) {
				gameLevelBonus.GetComponent<N_UILabelSetter>().setLabelLong(lGameLevelBonus);
			}

			totalBonus.GetComponent<N_UILabelSetter>().setLabelLong((lTimeBonus+lGameLevelBonus));
			StartCoroutine( DelayedClose() );
		} else {
			gameObject.SetActive(false);

			AndroidManager.Instance.NSLog("PopupTimeBonus OnBtnOK -  > Close (alldone != false ) ");

			onClose();
			transform.Find("Btn_Ok").gameObject.GetComponent<UIButton>().enabled = true;
			alldone = false;
		}
	}

	/// <summary>
	/// Leaves the final numbers visible for 0.8 s before hiding the popup and notifying the caller.
	/// </summary>
	private IEnumerator DelayedClose() {
		yield return new WaitForSeconds(0.8f);

		gameObject.SetActive(false);
		onClose();
		transform.Find("Btn_Ok").gameObject.GetComponent<UIButton>().enabled = true;
	}
}
