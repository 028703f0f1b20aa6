/*
 * Animates a stack of pooled chip objects from one position to another to show a bet amount. Start
 * builds the pool as hidden children of this object. EvtBetChipAni_Play turns an amount into a run
 * of chip sprites, starting at the amount's leading power of ten and stepping down. It plays a
 * sound chosen by that size and restarts the TweenPosition on this object. Play needs Start to
 * have run first, because it indexes the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BetChipAni : MonoBehaviour {

    
    /// <summary>
    /// Cap on the power-of-ten search in Play, so iChipType can reach at most this value.
    /// </summary>
    const int iMaxChipType = 13;
    public GameObject _objChipUnit;

    public float _fAniTime = 0.5f;
    public float _fArea = 20.0f;
    public int _iChipMaxCnt = 20;

    private TweenPosition _tpPos;

    private List<ChipUnit> _listChip = new List<ChipUnit>();

    void Awake()
    {
        _tpPos = GetComponent<TweenPosition>();
    }

	void Start () 
    {
        for (int i = 0; i < _iChipMaxCnt; i++)
        {
            GameObject chipObj = (GameObject)GameObject.Instantiate(_objChipUnit);
            chipObj.transform.parent = transform; 
            chipObj.transform.localPosition = Vector3.zero;
            chipObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            ChipUnit chipUnit = chipObj.GetComponent<ChipUnit>() as ChipUnit;
            chipUnit.Show(false);

            _listChip.Add(chipUnit);
        }        
    }

    IEnumerator TestCode()
    {
        yield return new WaitForSeconds(2.0f);
        EvtBetChipAni_Play(new Vector3(0,0,0), new Vector3(100, 100, 0), 12);
    }

	// Update is called once per frame
	void Update () 
    {              

	}

  

    /// <summary>
    /// 스타트 위치및 엔드 위치 설정해주면 현재 값 에 해당 되는 칩들의 위치이동을 보여준다.
    /// </summary>
    public void EvtBetChipAni_Play(Vector3 posStart, Vector3 posEnd, long lMoney)
    {

        gameObject.SetActive( true );

        long lTemp = lMoney;
        
          // 아이템 타입 구하기
        int iChipType = 0;
        long lTempValue = 1;
        // Counts decimal digits minus one: for 12, lTempValue goes to 10 and then 100, stopping
        // with iChipType 1, while an amount of 0 gives type 0.
        for (int i = 0; i < iMaxChipType; i++)
        {
            lTempValue = lTempValue * 10;
            if (lTemp < lTempValue)
                break;
            iChipType++;
        }

        if (iChipType < 3)
            AudioManager.Instance.SetSound( AUDIOID.BETCHIP_1 );
        else if (iChipType < 8)
            AudioManager.Instance.SetSound( AUDIOID.BETCHIP_2 );
        else
            AudioManager.Instance.SetSound( AUDIOID.BETCHIP_3 );

        lTempValue = lTempValue/10;   
    

        // Each pass shows one chip and subtracts the current unit. For 12 the unit starts at 10:
        // it shows chip_1 and leaves 2, drops to unit 1 and type 0, then shows chip_0 twice and
        // stops at 0, three chips in all. Each step down moves only one power of ten.
        for (int i = 0; i < _iChipMaxCnt; i++ )
        {
            string strChipSpName = string.Format("chip_{0:0}", iChipType);
            _listChip[i].Show(true);
            _listChip[i].EvtChipUnit_AniStart( strChipSpName, _fArea, _fAniTime);

            lTemp -= lTempValue;

            // 다 연출 했으면 나가자
            if (lTemp <= 0)
                break;

            // 다음 값으로 연출을 해야할 때..
            if (lTemp < lTempValue)
            {
                lTempValue = lTempValue / 10;
                iChipType--;
            }           
        }
        _tpPos.from = posStart;
        _tpPos.to = posEnd;
        _tpPos.enabled = true;
        _tpPos.ResetToBeginning();       
    }  
}
