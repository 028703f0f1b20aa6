/*
 * Tracks the chips on the five bet areas: lGlobalBet holds the table-wide total and lMeBet the
 * local player's total per bet type, and both drive the matching labels. UpdateFixTableMoney
 * rebuilds the totals from every seated player's bet fields. AddTmpTableMoney adds one bet on top
 * of the current totals while betting is open, and TableMoneyClear resets everything. All arrays,
 * including the serialized label and background arrays, are indexed by eBetType cast to int and
 * need five entries.
 */
using UnityEngine;
using System.Collections.Generic;


public class BCBetLabelHandler : MonoBehaviour
{

    [SerializeField]
    private BCGameManager gameManager;

    [SerializeField]
    private GameObject[] betRegions;
    [SerializeField]
    private UILabel[] lblTotBet;
    [SerializeField]
    private UILabel[] lblMyBet;
    [SerializeField]
    private UILabel lblMyBetTot;
    [SerializeField]
    private GameObject[] myBetBackground;


    private long[] lGlobalBet = new long[5];
    private long[] lMeBet = new long[5];

    /// <summary>
    /// Table totals are always refreshed, but the local player's labels and lMeBet change only when
    /// isResultPacket is true; otherwise lMeBet keeps whatever AddTmpTableMoney has accumulated.
    /// </summary>
    public void UpdateFixTableMoney(List<BC5Player> sittingPlayers, bool isResultPacket)
    {
        long[] gBet = new long[5] { 0, 0, 0, 0, 0 };
        long[] mBet = new long[5] { 0, 0, 0, 0, 0 };

        foreach (BC5Player player in sittingPlayers)
        {
            gBet[(int)BC5HashTable.eBetType.BetType_TIE] += player.userBettingTie;
            gBet[(int)BC5HashTable.eBetType.BetType_BANKER] += player.userBettingBanker;
            gBet[(int)BC5HashTable.eBetType.BetType_PLAYER] += player.userBettingPlayer;
            gBet[(int)BC5HashTable.eBetType.BetType_BANKERPAIR] += player.userBettingBankerPair;
            gBet[(int)BC5HashTable.eBetType.BetType_PLAYERPAIR] += player.userBettingPlayerPair;
            
            // The local values are assigned rather than added, so if more than one player had isMe
            // set, the last one in the list would win.
            if (player.isMe)
            {
                mBet[(int)BC5HashTable.eBetType.BetType_TIE] = player.userBettingTie;
                mBet[(int)BC5HashTable.eBetType.BetType_BANKER] = player.userBettingBanker;
                mBet[(int)BC5HashTable.eBetType.BetType_PLAYER] = player.userBettingPlayer;
                mBet[(int)BC5HashTable.eBetType.BetType_BANKERPAIR] = player.userBettingBankerPair;
                mBet[(int)BC5HashTable.eBetType.BetType_PLAYERPAIR] = player.userBettingPlayerPair;
            }
        }
        
        for (int i = 0; i < 5; i++)
        {
            // A zero total blanks the label instead of printing 0.
            if (gBet[i] == 0)
            {
                lblTotBet[i].text = string.Empty;
            }
            else
            {
                lblTotBet[i].text = GameManager.Instance.ToStringMoney(gBet[i], GameManager.eMoneyPrintType.MONEY_TYPE_SHORT);
            }
            
            lGlobalBet[i] = gBet[i];

            if (isResultPacket)
            {
                if (mBet[i] == 0)
                {
                    lblMyBet[i].text = string.Empty;
                    myBetBackground[i].SetActive(false);
                }
                else
                {
                    lblMyBet[i].text = GameManager.Instance.ToStringMoney(mBet[i], GameManager.eMoneyPrintType.MONEY_TYPE_SHORT);
                    myBetBackground[i].SetActive(true);
                }

                lMeBet[i] = mBet[i];
            }
        }
        
        // The overall total uses the normal money format, unlike the short format of the per-area
        // labels.
        if(isResultPacket)
        {
            long totalBet = 0;
                foreach(long leach in mBet)
                {
                    totalBet += leach;
                }
                
                lblMyBetTot.text = GameManager.Instance.ToStringMoney(totalBet, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
    }

    /// <summary>
    /// Does nothing unless the game is in BetTime. iBetType indexes the arrays directly and must be
    /// 0–4. For example, lGlobalBet[1] = 500 with lMoney = 1000 stores 1500 and shows it on the
    /// label, while a negative lMoney that brings the sum to 0 blanks the label.
    /// </summary>
    public void AddTmpTableMoney(BC5Player player, int iBetType, long lMoney)
    {
        Debug.Log("AddTmpTableMoney iBetType:" + iBetType + " lMoney:" + lMoney);

        if(gameManager.GameStatus == eBCGameStatus.BetTime)
        {
            long lRestGBet = lGlobalBet[iBetType] + lMoney;
            
            if (lRestGBet == 0)
            {
                lblTotBet[iBetType].text = string.Empty;
            }
            else
            {
                lblTotBet[iBetType].text = GameManager.Instance.ToStringMoney(lRestGBet, GameManager.eMoneyPrintType.MONEY_TYPE_SHORT);
            }
             
            lGlobalBet[iBetType] = lRestGBet;

            
            if (player.isMe)
            {
                long lRestMeBet = lMeBet[iBetType] + lMoney;
        
                if (lRestMeBet == 0)
                {
                    lblMyBet[iBetType].text = string.Empty;
                    myBetBackground[iBetType].SetActive(false);
                }
                else
                {
                    lblMyBet[iBetType].text = GameManager.Instance.ToStringMoney(lRestMeBet, GameManager.eMoneyPrintType.MONEY_TYPE_SHORT);
                    myBetBackground[iBetType].SetActive(true);
                }
                
                lMeBet[iBetType] = lRestMeBet;
                // The total is summed over all five slots of lMeBet, so it includes amounts from
                // earlier calls and from the last result packet.
                long totalBet = 0;
                
                foreach(long leach in lMeBet)
                {
                    totalBet += leach;
                }
                
                lblMyBetTot.text = GameManager.Instance.ToStringMoney(totalBet, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
            }
        }
    }

    /// <summary>
    /// Also sets the overall total label to "$0" and hides every background, so the next
    /// AddTmpTableMoney or UpdateFixTableMoney starts from zero.
    /// </summary>
    public void TableMoneyClear()
    {
        for (int i = 0; i < 5; ++i)
        {
            lblTotBet[i].text = string.Empty;
            lblMyBet[i].text = string.Empty;
            lblMyBetTot.text = "$0";   

            myBetBackground[i].SetActive(false);
            lGlobalBet[i] = 0;
            lMeBet[i] = 0;
        }
    }
}
