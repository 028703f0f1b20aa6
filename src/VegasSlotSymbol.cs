/*
 * Displays one reel cell and its overlay effects: a static sprite child named spr, plus up to
 * three spawned children for a win animation, a box outline and a wild-number animation. The show
 * methods hide or keep the sprite, destroy any overlay of the same kind and ask the parent
 * VegasSlotRillLine to build a new effect for symbolId. hideMark undoes all of this. The object
 * must sit directly under a VegasSlotRillLine, since every effect is built through the parent.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using HOTween = Holoville.HOTween;

public class VegasSlotSymbol : MonoBehaviour {

	//========================
	private GameObject spr;
	private Transform myTransform;

	public int symbolId;

	private Transform aniObj;

	public Transform boxLinePre;
	private Transform boxLineObj;

	private Transform aniWildNumObj;

	public int viewLineIndex;
	/// <summary>
	/// Base offset for overlays; effects are placed 1 or 2 units along Vector3.back from the cell.
	/// </summary>
	private float tDepth = 0f;

	//========================
	void Awake(){
		myTransform = transform;
		// Requires a child named spr; if Find returns null, this line throws.
		spr = myTransform.Find("spr").gameObject;
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	//========================
	public void showMark(int p_type){
		StartCoroutine(showMarkPro(false, p_type));
	}

	public void showMarkScale(int p_type){
		StartCoroutine(showMarkPro(true, 0));
	}

	/// <summary>
	/// ShowMarkPro is Coroutine Function to Make mark of VeGas Slot Game
	/// </summary>
	/// <param name="p_IsScale"> Whether mark scales </param>
	IEnumerator showMarkPro(bool p_IsScale, int p_type = 0){

		// Old overlays are destroyed first, so repeated calls do not stack two effects on one
		// cell.
		spr.SetActive(false);
		
		if(boxLineObj){
			Destroy(boxLineObj.gameObject);
		}
		
		if(aniObj){
			Destroy(aniObj.gameObject);
		}
		
		if(aniWildNumObj){
			Destroy(aniWildNumObj.gameObject);
		}

		VegasSlotRillLine rillLine = myTransform.parent.GetComponent<VegasSlotRillLine>();
		aniObj = rillLine.makeRillMarkEff(symbolId);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back*(tDepth+1);
		aniObj.localScale = Vector3.one;

		// For p_type 1 on symbol 10, the effect is pushed to offset 2, detached from the cell and
		// forgotten, so hideMark and later calls no longer destroy it.
		if(p_type == 1 && symbolId == 10)
		{
			aniObj.localPosition = Vector3.back*(tDepth+2);
			aniObj.parent = null;
			aniObj = null;
		}

		// Scaling starts one frame after the effect is built.
		yield return 0;

		if(p_IsScale){
			HotweenAnimation.ScaleTo(aniObj, Vector3.one*1.3f, 0, 0.5f, HOTween.EaseType.Linear);
			HotweenAnimation.ScaleTo(boxLineObj, Vector3.one*1.3f, 0, 0.5f, HOTween.EaseType.Linear);
		}
	}

	void makeMarkAniTran(){
		if(boxLineObj){
			Destroy(boxLineObj.gameObject);
		}
		
		if(aniObj){
			Destroy(aniObj.gameObject);
		}
	}

	public void showBox(){
		// Does nothing without a box prefab. Otherwise it replaces any existing box with a new one
		// at offset 1.
		if(boxLinePre == null){
			return;
		}

		if(boxLineObj){
			Destroy(boxLineObj.gameObject);
		}

		boxLineObj = Instantiate(boxLinePre) as Transform;
		boxLineObj.parent = myTransform;
		boxLineObj.localPosition = Vector3.back;
		boxLineObj.localScale = Vector3.one;

	}

	public void deleteBox(){
		Debug.Log("deleteBox");
		if(boxLineObj){
			Destroy(boxLineObj.gameObject);
			Debug.Log("deleteBox is exist");
		}
	}

	public void showStickyWild(){
		if(aniWildNumObj){
			Destroy(aniWildNumObj.gameObject);
		}

		// Only symbol 10 builds the wild-number effect, which is then detached and forgotten, as
		// in the p_type 1 case of showMarkPro.
		if(symbolId == 10){
			SkeletonAnimation sAni = null;
			sAni = makeWildNumAni();

			VegasSlotRillLine rillLine = myTransform.parent.GetComponent<VegasSlotRillLine>();
			aniWildNumObj.parent = null;
			aniWildNumObj = null;

			return;
		}
	}

	public void showScatter(bool p_IsScale){

		// Acts only for symbol 12. With scaling, the pulse coroutine is restarted by name so that
		// repeated calls do not overlap.
		if(symbolId == 12){
			if(aniObj){
				Destroy(aniObj.gameObject);
			}
			
			VegasSlotRillLine rillLine = myTransform.parent.GetComponent<VegasSlotRillLine>();
			aniObj = rillLine.makeRillMarkEff(symbolId);
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back*(tDepth+1);
			aniObj.localScale = Vector3.one;

			if(p_IsScale){
				StopCoroutine("moneyWheelActiveAni");
				StartCoroutine("moneyWheelActiveAni");
			}
		}
	}

	/// <summary>
	/// Scales to 1.3 and, 1 s later, back to normal size.
	/// </summary>
	IEnumerator moneyWheelActiveAni(){
		HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0, 0.3f, HOTween.EaseType.Linear);
		yield return new WaitForSeconds(1f);
		HotweenAnimation.ScaleTo(aniObj, Vector3.one, 0, 0.3f, HOTween.EaseType.Linear);
	}

	public void showBonus(bool p_IsScale){
		if(symbolId == 10){
			if(aniObj){
				Destroy(aniObj.gameObject);
			}
			
			VegasSlotRillLine rillLine = myTransform.parent.GetComponent<VegasSlotRillLine>();
			aniObj = rillLine.makeRillMarkEff(symbolId);
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back*(tDepth+1);
			aniObj.localScale = Vector3.one;

			if(p_IsScale){
				HotweenAnimation.ScaleTo(aniObj, Vector3.one*1.3f, 0, 0.3f, HOTween.EaseType.Linear);
				HotweenAnimation.ScaleTo(aniObj, Vector3.one*1f, 1.3f, 0.3f, HOTween.EaseType.Linear);
			}
		}
	}

	public void showWildNumMark(bool p_isShot = false){
		if(aniWildNumObj){
			Destroy(aniWildNumObj.gameObject);
		}

		spr.SetActive(false);
	}

	Spine.Unity.SkeletonAnimation makeWildNumAni(){
		aniWildNumObj = myTransform.parent.GetComponent<VegasSlotRillLine>().makeRillMarkEff(symbolId);
		aniWildNumObj.parent = myTransform;
		aniWildNumObj.localPosition = Vector3.back*(tDepth+2f);
		aniWildNumObj.localScale = Vector3.one;
		
		SkeletonAnimation sAni = aniWildNumObj.GetComponent<SkeletonAnimation>();
		return sAni;
	}

	public void hideSymbolMark(int p_symbolId){
		if(symbolId == p_symbolId){
			hideMark();
		}
	}

	public void hideMark(){

		// Stopping coroutines first cancels a pending scale in showMarkPro or a pulse in
		// moneyWheelActiveAni before their targets are destroyed.
		StopAllCoroutines();

		spr.SetActive(true);
		
		if(boxLineObj){
			Destroy(boxLineObj.gameObject);
		}
		
		if(aniObj){
			Destroy(aniObj.gameObject);
		}

		if(aniWildNumObj){
			Destroy(aniWildNumObj.gameObject);
		}
	}
	
}
