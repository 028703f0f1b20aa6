/*
 * Manages the five shared table cards of a hand. Start creates them from a prefab, gives them card
 * types 2 to 6, and sets their start point. The flop, turn and river methods set each card's face
 * and move it to its slot in _posTargetList, while Setting places the first bCnt cards straight
 * away. The remaining methods mark cards as highlighted, winning, darkened or reset. They take a
 * card type and subtract 2 to reach the list entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QHTableCard : MonoBehaviour {

    #region Const variable
    public const float _fCardMoveTime = 0.2f;
    #endregion

    #region Memeber Variable
    /// <summary>
    /// Needs at least five entries; entry n is the resting slot of table card n.
    /// </summary>
    public Vector3[] _posTargetList;
    public GameObject _objCard;
    public GameObject _objCardEventTarget;
    public Transform _trStart;

    List<QHCard> lTableCard = new List<QHCard>();
    #endregion

    #region Member Function
    // Use this for initialization
	void Start () {
        for (int index = 0; index < 5; index++)
        {
            GameObject _Card = Object.Instantiate(_objCard) as GameObject;
            _Card.transform.parent = transform;
            _Card.transform.localScale = AssignManager.Instance.vcNormal;
            QHCard qhTemp = _Card.GetComponent<QHCard>();
            // Card types 2 to 6 stand for table cards 0 to 4; the SetEdge methods rely on this
            // offset.
            qhTemp.SetCardType((QHCard.CARD_TYPE)(2 + index));
            qhTemp.posStart = _trStart.position;
            lTableCard.Add(qhTemp);
        }
	}

    void EvtTableCard()
    {
    }

    public void EvtTableCard_Setting(byte bCnt, byte[] bCard)
    {
        Debug.Log("EvtTableCard_Setting");
        // bCnt must not exceed 5 or the length of bCard, or the indexing throws.
        for (int index = 0; index < bCnt; index++)
        {
            lTableCard[index].SetCard(_posTargetList[index], bCard[index]);
        }
    }

    public void EvtTableCard_Flop(byte[] bCard)
    {
        lTableCard[0].SetFrontCard(bCard[0]);
        lTableCard[1].SetFrontCard(bCard[1]);
        lTableCard[2].SetFrontCard(bCard[2]);

        // Faces are set first, then the coroutine, started by its string name, moves the three
        // cards.
        StartCoroutine("OnCFlopCardAnimation");
    }

    public void EvtTableCard_Turn(byte bCard)
    {
        lTableCard[3].SetFrontCard(bCard);
        lTableCard[3].SetMoveTurn(_posTargetList[3], _fCardMoveTime);
    }

    public void EvtTableCard_River(byte bCard)
    {
        lTableCard[4].SetFrontCard(bCard);
        lTableCard[4].SetMoveTurn(_posTargetList[4], _fCardMoveTime);
    }

    public void EvtTableCard_ResetEdge()
    {
        for (int index = 0; index < 5; index++)
        {
            lTableCard[index].SetEdgeReset();
        }
    }

    public void EvtTableCard_SetDarkAll()
    {
        for (int index = 0; index < 5; index++)
        {
            lTableCard[index].SetFold();
        }
    }

    public void EvtTableCard_SetEdge(byte bCard)
    {
        // Takes a card type, not an index. For example, bCard 4 maps to lTableCard[2], the third
        // flop card. A value below 2 or above 6 is out of range.
        lTableCard[bCard - 2].SetEdge();
    }

    public void EvtTableCard_SetWinnerEdge(byte bCard)
    {
        lTableCard[bCard - 2].SetWinner();
        EvtTableCard_SetEdge(bCard);
    }

    public void EvtTalbeCard_Clear()
    {
        for (int index = 0; index < 5; index++)
        {
            lTableCard[index].InitCard();
            lTableCard[index].setInitCardNum();
        }
    }
    #endregion


    #region Corutine 
    IEnumerator OnCFlopCardAnimation()
    {
        // Each card starts 0.1 seconds after the one before it. Each move lasts 0.2 seconds, so
        // the moves overlap.
        for (int index = 0; index < 3; index++)
        {
            lTableCard[index].SetMoveTurn(_posTargetList[index],_fCardMoveTime);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }
    #endregion
}
