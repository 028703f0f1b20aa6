/*
 * Shows a text toast for destroyInterval seconds. It then fades the background sprite with a tween
 * and the text in ten steps, and closes.
 */
using UnityEngine;
using System.Collections;

public class CPopToast : CPopupBase {
	
	public SysFontText sysfontText;
	public tk2dSlicedSprite spr;
	float destroyInterval;
	
	protected override void onAwake () {
		isIgnoreDepth = true;
		base.onAwake();
	}
	
	public void Show (string msg, float destroyInterval  = 1f , int p_fontSize = 0) {
		// A size of 0 or less keeps the label's current font size.
		if( p_fontSize > 0 ) sysfontText.FontSize = p_fontSize ;
		sysfontText.Text = msg ;
		this.destroyInterval = destroyInterval;
		CPopupManager.Instance.StartCoroutine( ShowCoroutine() );
	}
	
	protected override IEnumerator ShowCoroutine(){
		while( !initialized )  yield return new WaitForSeconds( 0.01f );
		
		if( !isIgnoreDepth ) {
			PopupManager.Instance.goAlpha.SetActive(true);
			CPopupBase.tk2dUICameras(false);
		}
		
		gameObject.SetActive(true);
		onShow();
		HotweenAnimation.AlphaTo(spr , 0 , destroyInterval , 0.5f , Holoville.HOTween.EaseType.Linear ,  null );		
		yield return new WaitForSeconds(destroyInterval);
		int frame = 10 ;
		
		float alphaValue = 1f ;
		// Ten steps of 0.1 alpha, 0.05 s apart, fade the text over about half a second.
		for( int i = 0 ; i < frame ; i++ ){
			alphaValue -= (float)1/frame;
			sysfontText.FontColor = new Color( sysfontText.FontColor.r , sysfontText.FontColor.g , sysfontText.FontColor.b ,alphaValue );
 			yield return new WaitForSeconds(0.05f );
		}
		
		Close();
	}
}
