/*
 * Popup with two tabs, a gift box and a send-gift tab, switched by the two buttons. onShow always
 * opens the gift box tab. On close, each active tab is told to destroy its item pool before the
 * window shrinks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using JsonFx.Json;
using Holoville.HOTween;

/// <summary>
/// 선물함 팝업 관련
/// </summary>
public class CPopGift : CPopupBase
{
	public GameObject[] tapObjs;
	public GameObject[] tapBtns;
	
	/// <summary>
	/// Acts only when the tab is hidden, and disables the button of the tab it shows so that tab
	/// cannot be pressed again.
	/// </summary>
	public void OnClickGiftBox(tk2dUIItem item)
	{
		if(!tapObjs[0].activeSelf)
		{
			N_Utils.setObjActiveInArr(tapObjs, 0);
			//UI button disable
			tapBtns[0].GetComponent<tk2dUIUpDownButtonExt>().Disabled = true;
			tapBtns[1].GetComponent<tk2dUIUpDownButtonExt>().Disabled = false;
		}
	}
	
	/// <summary>
	/// Mirror of OnClickGiftBox for the second tab.
	/// </summary>
	public void OnClickSendGift(tk2dUIItem item)
	{
		if(!tapObjs[1].activeSelf)
		{
			N_Utils.setObjActiveInArr(tapObjs, 1);
			//UI button disable
			tapBtns[0].GetComponent<tk2dUIUpDownButtonExt>().Disabled = false;
			tapBtns[1].GetComponent<tk2dUIUpDownButtonExt>().Disabled = true;
		}
	}
	
	protected override void onShow()
	{
		OnClickGiftBox(null);
		base.onShow();
	}

	void OnDestroy()
	{
		AndroidManager.Instance.mgasclient.RestartLoadTextureThread();
	}
	
	/// <summary>
	/// 팝업창 닫기
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator CloseAnimation ()
	{
		// DestroyItemPool is sent only to tabs that are active.
		if(tapObjs[0].activeSelf)
			tapObjs[0].SendMessage("DestroyItemPool");
		if(tapObjs[1].activeSelf)
			tapObjs[1].SendMessage("DestroyItemPool");
		
		if(windowObj != null)
		{
			HotweenAnimation.ScaleTo(windowObj.transform, Vector3.one * 0.1f, 0f, 0.1f, EaseType.Linear, null);
			yield return new WaitForSeconds(0.1f);
		}
	}
}
