/*
 * Lets the player choose a table buy-in as a percentage of a maximum, from 50 to 100 in steps of
 * 10. The left and right arrows move an index through buyInRate and clamp it at both ends. After
 * every change, setBtState hides the arrow that can go no further and refreshes the chip label.
 * initBuyIn restores the index saved for the current channel and sets the maximum, and closeUI
 * saves the index again before closing the panel.
 */
using UnityEngine;

public class QHOptionUI : MonoBehaviour {

    private long maxBuyIn;
    private int nowIndex;

    public GameObject[] arwBts;
    /// <summary>
    /// Percentages of maxBuyIn; nowIndex selects one of these six entries.
    /// </summary>
    private byte[] buyInRate = {50,60,70,80,90,100};
    public tk2dTextMesh chipTxt;
    public QHGameScene qhGameSecne;

    // Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void setLeft()
    {
        nowIndex--;
        if(nowIndex<0)
        {
            nowIndex=0;
        }

        setBtState();
    }

    public void setRight()
    {
        nowIndex++;
        if (nowIndex > buyInRate.Length-1)
        {
            nowIndex = buyInRate.Length-1;
        }

        setBtState();
    }

    private void setBtState()
    {
        // The arrows are reset through N_Utils before one of them is hidden. With six rates, index
        // 0 and the last index never coincide, so at most one arrow is hidden.
        N_Utils.setObjActiveInArr(arwBts, 999);
        if (nowIndex == 0)
        {
            arwBts[0].SetActive(false);
        }
        else if (nowIndex == buyInRate.Length-1)
        {
            arwBts[1].SetActive(false);
        }

        setChipTxt();
    }

    public void initBuyIn(MPSC_BUYIN_INFO pck)
    {
        Debug.Log("initBuyIn maxBuyIn " + maxBuyIn);
        // The saved index is keyed by channel type, so each channel keeps its own choice; the
        // default is 0, which is 50 percent.
        nowIndex = PlayerPrefs.GetInt("QHBuyInIndex" + QHGameScene.channelType,0);

        maxBuyIn=pck.n64Max;
        setBtState();
    }

    public void setMaxBuyIn(long p_maxBuyin)
    {
        Debug.Log("setMaxBuyIn " + p_maxBuyin);
        maxBuyIn = p_maxBuyin;
        setBtState();
    }

    private void setChipTxt()
    {
        chipTxt.text = N_Utils.makeMoneyString(getBuyInMoney(), 5, 1);
    }

    public long getBuyInMoney()
    {
        // Divides before multiplying, so the maximum is first truncated to whole hundredths. For
        // example, a maximum of 12345 at index 2 gives 123 * 70 = 8610.
        return (maxBuyIn / 100) * buyInRate[nowIndex];
    }

    public void closeUI()
    {
        PlayerPrefs.SetInt("QHBuyInIndex" + QHGameScene.channelType, nowIndex);
        qhGameSecne.updateRebuyState();
        qhGameSecne.optionDimBt.SetActive(false);
        gameObject.SetActive(false);
    }
}
