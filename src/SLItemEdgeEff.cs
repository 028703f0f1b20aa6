/*
 * Counts completed animations and, on every second one, starts the next pair of edge particles,
 * alternating between particles 0 and 2 and particles 1 and 3.
 */
using UnityEngine;
using System.Collections;

public class SLItemEdgeEff : MonoBehaviour {
	private int iEventCnt = 0;
	public SLPaticleEff[] listParticle = new SLPaticleEff[4];

	private bool isTopBottom = true;

	// Use this for initialization
	void Start () {
	}
	
	IEnumerator CreateEffect()
	{
		if(isTopBottom == true)
		{
			// Per-particle init value is 0.64/20 = 0.032 here and 0.36/12 = 0.03 in the other
			// branch; all four array slots are dereferenced, so each must be assigned.
			float fAniTime = 0.64f;
			isTopBottom = false;
			listParticle[0].gameObject.SetActive(true);
			listParticle[2].gameObject.SetActive(true);
			
			//충돌체 마지막에 사라지게 변경함.
			listParticle[0].SetInit(fAniTime/20.0f);
			listParticle[2].SetInit(fAniTime/20.0f);
		}
		else
		{
			float fAniTime = 0.36f;
			isTopBottom = true;
			listParticle[1].gameObject.SetActive(true);
			listParticle[3].gameObject.SetActive(true);
			//충돌체 마지막에 사라지게 변경함.
			listParticle[1].SetInit(fAniTime/12.0f);
			listParticle[3].SetInit(fAniTime/12.0f);
		}
		yield break;
	}

	public void CompleteAnimation()
	{
		Debug.Log("SLItemEdgeEff::CompleteAnimation");
		iEventCnt = iEventCnt +1;

		if(iEventCnt>=2)
		{
			iEventCnt = 0;
			StartCoroutine("CreateEffect");
		}
	}
}
