/*
 * Fills a daily-bonus panel from a string array and records the daily toggle choice in
 * LobbyManager. Index 5 holds chips, index 6 tickets and index 2 the reached day count.
 * Non-roulette panels also log indices 0 to 6, so the array needs at least seven entries.
 */
using UnityEngine;

public class SetDaily : MonoBehaviour {

    public UIToggle dailyCheck;
    public UILabel labelChip;
    public UILabel labelTicket;
    public GameObject[] goDailyBtn;

    /// <summary>
    /// A checked toggle stores 0 in _iDaily and an unchecked one stores 1.
    /// </summary>
    public void dailyChange()
    {
        if (dailyCheck.value)
        {
            LobbyManager.Instance._iDaily = 0;
        }
        else
        {
            LobbyManager.Instance._iDaily = 1;
        }
    }

    public void DailySetting(string[] daily)
    {
        Debug.Log("Daily Length : " + daily.Length);
        // A panel whose GameObject is named Roulette shows only the ticket count, without the
        // Ticket prefix.
        if (gameObject.name == "Roulette")
        {
            labelTicket.text = string.Format("{0:N0}", (long.Parse(daily[6])));
        }
        else
        {
            if (labelChip != null)
            {
                labelChip.text = GameManager.Instance.ToStringMoney(long.Parse(daily[5]), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
            }
            Debug.Log("Daily Length : " + daily.Length);
            Debug.Log("Daily Bug Test : " + daily[0] + " , " + daily[1] + " , " + daily[2] + " , " + daily[3] + " , " + daily[4] + " , " + daily[5] + " , " + daily[6]);

            labelTicket.text = "Ticket : " + string.Format("{0:N0}", (long.Parse(daily[6])));
            int days = int.Parse(daily[2]);
            int i;

            // Every reached day is shown pink, then the last one is turned yellow. With days 3,
            // buttons 0-2 are shown and button 2 is yellow. With days 0, no button is turned
            // yellow; days larger than goDailyBtn fail.
            for (i = 0; i < days; i++)
            {
                goDailyBtn[i].SetActive(true);
                goDailyBtn[i].GetComponent<UISprite>().spriteName = "Lobby_event_dailyBonus_pink";
            }
            // After the loop i equals days, so stepping back one gives the last shown button. A
            // zero or negative day count leaves i at -1, and nothing turns yellow.
            i--;
            if (i >= 0)
            {
                goDailyBtn[i].GetComponent<UISprite>().spriteName = "Lobby_event_dailyBonus_yellow";
            }
        }
    }
}
