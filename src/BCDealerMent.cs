/*
 * Switches the dealer's announcement objects for betting open and betting stopped. ShowMent does
 * this by id, and the StopBet coroutine flashes the stop-bet object for a set time.
 */
using UnityEngine;
using System.Collections;

public class BCDealerMent : MonoBehaviour
{
    // ShowMent's ids: bet time shown, stop bet shown, both hidden
    public enum eDealMent
    {
        BET = 0,
        CARDDEAL = 1,
        STARTTIME = 2,
    }

    [SerializeField]
    private GameObject betTime;
    [SerializeField]
    private GameObject stopBet;

    /// <summary>
    /// id takes the eDealMent values as plain ints; any other value changes nothing.
    /// </summary>
    public void ShowMent(int id)
    {
        switch (id)
        {
            case 0:
                stopBet.SetActive(false);
                betTime.SetActive(true);
                break;
            case 1:
                betTime.SetActive(false);
                stopBet.SetActive(true);
                break;
            case 2:
                betTime.SetActive(false);
                stopBet.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine. It shows stopBet for two seconds and does not touch
    /// betTime.
    /// </summary>
    public IEnumerator StopBet()
    {
        stopBet.SetActive(true);
        yield return new WaitForSeconds(2f);
        stopBet.SetActive(false);
    }
}
