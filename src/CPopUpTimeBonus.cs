/*
 * Counts up a time bonus, a game-level bonus and their total in turn, and only then reveals the OK
 * button, which runs the caller's callback and closes the popup. Chained coroutines space the
 * tweens: the time bonus starts at once and the level bonus after 1 s. The total follows 0.8 s
 * later, or 1.5 s after the start when the level bonus is zero, and OK appears 0.3 s after the
 * total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CPopUpTimeBonus : CPopupBase
{
	public GameObject timeBonus;
	public GameObject gameLevelBonus;
	public GameObject totalBonus;
	[SerializeField] BoxCollider colOkBtn;
	[SerializeField] SysFontText sysfDecoration;

	OnCBEvent onClose;
	long lTimeBonus = 0;
	long lGameLevelBonus = 0;

	public void Show(long lTimeBonus, long lGameLevelBonus, OnCBEvent onClose)
	{
		// The OK button stays hidden until EnableOKBtn shows it.
		colOkBtn.gameObject.SetActive(false);
		Show();
		this.onClose = onClose;
		this.lTimeBonus = lTimeBonus;
		this.lGameLevelBonus = lGameLevelBonus;
		sysfDecoration.Text = StringPack.STRING_POPUP_TIME_BONUS_DESC;

		// Each counter is zeroed so a reused popup starts its tweens from $ 0.
		timeBonus.GetComponent<N_UITKTextNumUpdater>().originalValue = 0;
		timeBonus.GetComponent<N_UITKTextNumUpdater>().longValue = 0;
		timeBonus.GetComponent<tk2dTextMesh>().text = "$ 0";

		gameLevelBonus.GetComponent<N_UITKTextNumUpdater>().originalValue = 0;
		gameLevelBonus.GetComponent<N_UITKTextNumUpdater>().longValue = 0;
		gameLevelBonus.GetComponent<tk2dTextMesh>().text = "$ 0";

		totalBonus.GetComponent<N_UITKTextNumUpdater>().originalValue = 0;
		totalBonus.GetComponent<N_UITKTextNumUpdater>().longValue = 0;
		totalBonus.GetComponent<tk2dTextMesh>().text = "$ 0";

		timeBonus.GetComponent<N_UITKTextNumUpdater>().setLabelLongTextTween(lTimeBonus, 0, 0.3f);

		StartCoroutine(OnShowTimeBonus(1));
	}

	private IEnumerator OnShowTimeBonus(float delay)
	{
		if(delay > 0)
			yield return new WaitForSeconds(delay);
		delay = 0.3f;

		// A zero level bonus skips its tween and waits 0.5 s. Otherwise the tween takes 0.3 s and
		// the total waits 0.8 s.
		if(lGameLevelBonus == 0)
			delay = 0.5f;
		else
		{
			gameLevelBonus.GetComponent<N_UITKTextNumUpdater>().setLabelLongTextTween(lGameLevelBonus, 0, delay);
			delay += 0.5f;
		}
		StartCoroutine(OnShowGameLevelBonus(delay));
	}

	private IEnumerator OnShowGameLevelBonus(float delay)
	{		
		yield return new WaitForSeconds(delay);
		totalBonus.GetComponent<N_UITKTextNumUpdater>().setLabelLongTextTween(lTimeBonus + lGameLevelBonus, 0, 0.3f);

		StartCoroutine(EnableOKBtn());
	}

	IEnumerator EnableOKBtn()
	{
		yield return new WaitForSeconds(0.3f);
		colOkBtn.gameObject.SetActive(true);
	}

	public void OnBtnOK()
	{
		// Disabled first so a second tap cannot call onClose again. onClose must have been set by
		// Show, or this call throws.
		colOkBtn.enabled = false;
		onClose();
		onClickBtnClose();
	}

	private IEnumerator DelayedClose()
	{
		yield return new WaitForSeconds(0.8f);
		onClose();
		onClickBtnClose();
	}
}
