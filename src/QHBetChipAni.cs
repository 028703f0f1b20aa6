using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class QHBetChipAni : MonoBehaviour {

	private const int iMaxChipType = 13;
	
	public GameObject _objChipUnit;
	public float _fAniTime = 0.5f;
	public float _fArea = 20.0f;
	public int _iChipMaxCnt = 20;

	//실제 사용하는 chip list
	private List<QHChipUnit> _listChip = new List<QHChipUnit>();

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		//chip reset
		for(int i = 0 ; i < _iChipMaxCnt ; i++)
		{
			GameObject objChip = Instantiate(_objChipUnit) as GameObject;
			objChip.transform.parent = transform;
			objChip.transform.localPosition = Vector3.zero;
			objChip.transform.localScale = new Vector3(1,1,1);

			QHChipUnit objChipUnit = objChip.GetComponent<QHChipUnit>();
			objChipUnit.Show(false);

			_listChip.Add(objChipUnit);
		}

	}

	IEnumerator TestCode()
	{
		yield return new WaitForSeconds(2.0f);

		EvtBetChipAni_Play(new Vector3(0,0,0),new Vector3(100,100,0),12);
	}

	void Update()
	{
	}

	/// <summary>
	/// Evts the bet chip ani_ play.
	/// 칩들이 날아가는 동안 베팅 사운드를 재생함.
	/// </summary>
	/// <param name="posStart">Position start.</param>
	/// <param name="posEnd">Position end.</param>
	/// <param name="lMoney">L money.</param>
	public void EvtBetChipAni_Play(Vector3 posStart , Vector3 posEnd ,long lMoney)
	{
		gameObject.SetActive(true);

		float chipAniTime = _fAniTime;
		//베팅 금액 -> 
		long betMoney = lMoney;
		//chip type.
		int nType = 0;
		long nTemp = 1;

		//chip type을 위해 베팅금액에 따른 계산.
		for(int i = 0 ; i < iMaxChipType ; i++)
		{
			//10의 배수로 변경해줌.
			nTemp *= 10;
			if(betMoney < nTemp)
				break;

			nType += 1;
		}
		//사운드.
		if(nType < 3)
			AudioManager.Instance.SetSound((int)AudioManager.sound.BET_CHIP_S);
		else if(nType < 8)
			AudioManager.Instance.SetSound((int)AudioManager.sound.BET_CHIP_M);
		else
			AudioManager.Instance.SetSound((int)AudioManager.sound.BET_CHIP_L);
		

		//최대자리수 -> nType -> 최대 몇번 뿌려질지 결정함.
		nTemp /= 10;
		//chip reset
		for(int i = 0 ; i < _iChipMaxCnt ; i++)
		{
			string strChip = string.Format("chip_{0:0}",nType);

			_listChip[i].Show(true);
			_listChip[i].EvtChipUnit_AniStart( strChip ,_fArea ,chipAniTime );

			// 베팅 금액 변경함. 뿌려진만큼 !!
			betMoney -= nTemp;
			if(betMoney <= 0)
				break;

			// 최소 칩정도는 뿌리기.
			if(betMoney < nTemp)
			{
				//타입을 변경.
				nTemp /= 10;
				nType -= 1;
			}
		}

		//칩 그룹 이동
		HotweenAnimation.MoveFromTo(transform,posStart,posEnd,0f,0.3f);
	}

}
