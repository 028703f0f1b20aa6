/*
 * Shows a timed starter-offer popup and keeps, per user in PlayerPrefs, the tick counts that time
 * it. setFirstStore, run from onShow, computes a deadline from the stored open time and starts a
 * one-second countdown coroutine. It also fills three item slots from database rows and renames
 * each slot to its row's seq. BuyItem later parses that name back into a seq to load the offer and
 * start an in-app purchase. The static helpers read and write two keys: the open time, which
 * bounds a one-hour window, and the last time, which is compared by calendar date. When the
 * countdown ends or the window lapses, ClosePopup runs the close callbacks.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class N_StarterStore : CPopupBase
{
    /// <summary>
    /// Ensures the lobby's showNextOrderPop message is sent at most once, even when both the
    /// countdown and the player close the popup.
    /// </summary>
    private bool isSendedNext;
    /// <summary>
    /// Three labels for hours, minutes and seconds left, in that index order.
    /// </summary>
    public tk2dTextMesh[] lbl_Endsin;
    private System.DateTime limitTIme;
    /// <summary>
    /// Slot indexes: slot 0 gets the best background and slot 1 the hit badge; any other slot has
    /// its "best" child hidden.
    /// </summary>
    private int firstOfferbestIndex;
    private int firstOfferhitIndex = 1;
    /// <summary>
    /// Callback set by SetOnClose; ClosePopup runs it once and then clears it.
    /// </summary>
    private OnCBEvent evt;
    /// <summary>
    /// Filled in setFirstStore from the children BuyItem0 to BuyItem2; its length sets how many
    /// rows are read.
    /// </summary>
    private Transform[] buyItemTrans = new Transform[3];
    public static string TIME_OFFER_LASTTIME = "starterofferlasttime";
    public static string TIME_OFFER_OPENTIME = "starterofferopentime";

    protected override void onShow()
    {
               setFirstStore();
    }

    public void ClosePopup()
    {
        GameObject obj2 = GameObject.Find("CasinoLobby");
        if (obj2 && !isSendedNext)
        {
            obj2.SendMessage("showNextOrderPop");
        }
        if (evt != null)
        {
            evt();
            evt = null;
        }
        isSendedNext = true;
        Close();
    }

    private IEnumerator timeCheckInterval()
    {
        // Stops at the deadline or as soon as the stored open time is 60 minutes old; both come
        // from the same key, so they end at about the same moment.
        while (limitTIme > System.DateTime.Now)
        {
            if (!isOfferOpenedTime30M())
            {
                break;
            }

            var span = limitTIme - System.DateTime.Now;
            // TotalHours keeps spans of a day or more readable: 25 h 3 m 10 s shows as 25, 3, 10.
            lbl_Endsin[0].text = ((int) span.TotalHours).ToString();
            lbl_Endsin[1].text = span.Minutes.ToString();
            lbl_Endsin[2].text = span.Seconds.ToString();
            yield return new WaitForSeconds(1f);
        }
        lbl_Endsin[0].text = ("0");
        lbl_Endsin[1].text = "0";
        lbl_Endsin[2].text = "0";
        // Short pause so the zeros are visible before the popup closes.
        yield return new WaitForSeconds(0.15f);
        ClosePopup();
    }

    public void setFirstStore()
    {
        // getOfferOpenedLastTick gives the ticks left in the hour; with no stored open time it
        // returns -1, so the deadline is already past, the loop is skipped and the popup closes
        // about 0.15 s later.
        limitTIme = System.DateTime.Now.AddTicks(getOfferOpenedLastTick());
        StartCoroutine(timeCheckInterval());
        // Slot n shows goods sprite objArray[n], so slots 0, 1 and 2 get shop_goods_3,
        // shop_goods_2 and shop_goods_1; the fourth entry is not reached.
        var objArray = new int[] { 3, 2, 1, 0 };
        var objArray2 = new int[] { 0, 1, 2, 3 };
        for (int i = 0; i < buyItemTrans.Length; i++)
        {
            buyItemTrans[i] = this.transform.Find("window/Items/BuyItem" + i);
        }
        SqliteCommand command = AndroidManager.Instance.sqlitemanager.ReadEventOfferOrderBySeqDesc();
        if (command != null)
        {
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                for (int n = 0; n < buyItemTrans.Length; n++)
                {
                    // A slot with no row left keeps its prefab contents and name.
                    if (!reader.Read())
                    {
                        continue;
                    }
                    OFFER_LIST offer = new OFFER_LIST();
                    // Columns are read by position: seq, price, chip amount as text, bonus ratio.
                    offer.seq = reader.GetInt32(0);
                    offer.item_price = reader.GetFloat(1);
                    offer.item_info = reader.GetString(2);
                    offer.item_ratio = reader.GetInt32(3);
                    Transform transform = buyItemTrans[n].Find("best");
                    if (transform != null)
                    {
                        if (firstOfferbestIndex == n)
                        {
                            tk2dSlicedSprite component = buyItemTrans[n].GetComponent<tk2dSlicedSprite>();
                            component.SetSprite("g_shop_specialbarbg_2");
                        }
                        else if (firstOfferhitIndex == n)
                        {
                            tk2dSprite sprite2 = transform.GetComponent<tk2dSprite>();
                            sprite2.SetSprite("shop_hitgoods");
                            tk2dSlicedSprite sprite3 = buyItemTrans[n].GetComponent<tk2dSlicedSprite>();
                            sprite3.SetSprite("g_shop_specialbarbg_1");
                        }
                        else
                        {
                            transform.gameObject.SetActive(false);
                        }
                    }
                    Transform transform2 = buyItemTrans[n].Find("gold");
                    if (transform2 != null)
                    {
                        tk2dSprite sprite4 = transform2.GetComponent<tk2dSprite>();
                        sprite4.SetSprite("shop_goods_" + objArray[n]);
                    }
                    Transform transform3 = buyItemTrans[n].Find("chipBg/chip");
                    if (transform3 != null)
                    {
                        tk2dTextMesh mesh = transform3.GetComponent<tk2dTextMesh>();
                        // item_info holds the chip amount as text; long.Parse throws if it is not
                        // an integer.
                        mesh.text = GameManager.Instance.ToStringMoney(long.Parse(offer.item_info), GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
                    }
                    Transform perChipTransform = buyItemTrans[n].Find("per1chip");
                    if (perChipTransform != null)
                    {
                        tk2dTextMesh perChipMesh = perChipTransform.GetComponent<tk2dTextMesh>();
                        // Chips per unit of price, truncated: 1000000 chips at 4.99 gives 200400.
                        perChipMesh.text = GameManager.Instance.ToStringMoney((long) (long.Parse(offer.item_info) / offer.item_price), GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
                    }
                    Transform transform4 = buyItemTrans[n].Find("price");
                    if (transform4 != null)
                    {
                        tk2dTextMesh mesh3 = transform4.GetComponent<tk2dTextMesh>();
                        mesh3.text = string.Format("$ {0}", offer.item_price);
                    }
                    Transform transform5 = buyItemTrans[n].Find("bonusPer");
                    if (transform5 != null)
                    {
                        tk2dTextMesh mesh4 = transform5.GetComponent<tk2dTextMesh>();
                        mesh4.text = string.Format("+{0}", offer.item_ratio);
                    }
                    Transform transform6 = buyItemTrans[n].Find("bonusBg");
                    if (transform6 != null)
                    {
                        tk2dSprite sprite5 = transform6.GetComponent<tk2dSprite>();
                        sprite5.SetSprite(N_StorePop.bonusPerBgSprNames[objArray2[n]]);
                    }
                    // Renaming the slot to its seq is how BuyItem later learns which offer was
                    // clicked.
                    buyItemTrans[n].name = offer.seq.ToString();
                }
            }
            command.Dispose();
        }
    }

    public void BuyItem(tk2dUIItem p_item)
    {
        // Ignores taps while a purchase is still pending.
        if (AndroidManager.Instance.waitingForInAppPurchase)
        {
            return;
        }
        if (string.IsNullOrEmpty(p_item.name))
        {
            return;
        }
        string p_signature = p_item.name;
        Debug.Log("N_StorePop::BuyItem : " + p_signature);
        // lastOffer is replaced on every buy; if GetOffer returns null it stays empty, but
        // InAppBuy is still called with the seq.
        AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT();
        // int.Parse throws if the item's name is not numeric.
        int index = int.Parse(p_signature);
        OFFER offer = AndroidManager.Instance.sqlitemanager.GetOffer(index);
        if (offer != null)
        {
            AndroidManager.Instance.lastOffer.item_info = offer.item_info;
            AndroidManager.Instance.lastOffer.item_name = offer.item_name;
            AndroidManager.Instance.lastOffer.item_price = offer.item_price;
            AndroidManager.Instance.lastOffer.item_ratio = offer.item_ratio;
            AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.STORE;
        }
        AndroidManager.Instance.InAppBuy(p_signature);
    }

    public static string getTimeOfferLastTimeName()
    {
        // Keys are per user: the constant prefix followed by the user number.
        return (TIME_OFFER_LASTTIME + DataHelper.Instance().Find<UserNo>().userNo);
    }

    public static string getTimeOfferOpenTimeName()
    {
        return (TIME_OFFER_OPENTIME + DataHelper.Instance().Find<UserNo>().userNo);
    }

    public static bool isOfferOpenedTime30M()
    {
        bool flag = false;
        string str = PlayerPrefs.GetString(getTimeOfferOpenTimeName());
        if (!string.IsNullOrEmpty(str))
        {
            long num = System.DateTime.Now.Ticks - System.Convert.ToInt64(str);
            // 0x23c34600 ticks is 60 seconds, so this is whole elapsed minutes; the offer counts
            // as open only during the first 60 of them.
            if ((num / 0x23c34600L) >= 60L)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
        }
        else
        {
            // A missing or cleared key means the offer was never opened.
            flag = false;
        }
        return flag;
    }

    public static bool isOfferOpenTimeOverDay()
    {
        bool flag = false;
        string str = PlayerPrefs.GetString(getTimeOfferLastTimeName());
        Debug.LogWarning("isOfferOpenTimeOverDay " + str);
        if (!string.IsNullOrEmpty(str))
        {
            System.DateTime time = new System.DateTime(System.Convert.ToInt64(str));
            // True only when the stored time is in the past and on an earlier calendar date; for
            // example, a time stored at 23:50 yesterday and read at 00:10 today gives true.
            if ((time < System.DateTime.Now) && (time.Date != System.DateTime.Now.Date))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        else
        {
            // No stored last time also counts as over a day.
            flag = true;
        }
        Debug.LogWarning("isOfferOpenTimeOverDay result" + flag);
        return flag;
    }

    public static void setTimeOfferOpenTime()
    {
        Debug.LogWarning("setTimeOfferOpenTime : " + PlayerPrefs.GetString(getTimeOfferOpenTimeName()));
        // Writes only when the value is empty, so reopening keeps the first start time and does
        // not restart the hour; resetTime clears it so the hour can start again.
        if (PlayerPrefs.GetString(getTimeOfferOpenTimeName()) == string.Empty)
        {
            PlayerPrefs.SetString(getTimeOfferOpenTimeName(), System.DateTime.Now.Ticks.ToString());
        }
    }

    public static void setTimeOfferTimeOff()
    {
        N_GData.instance.starterPackOrderCnt = 1;
        CasinoLobby lobby = FindObjectOfType<CasinoLobby>();
        if (lobby != null)
        {
            lobby.nowPopIndex = 100;
        }
        // Backdates the open time by 36000000000 ticks, one hour, so isOfferOpenedTime30M returns
        // false and getOfferOpenedLastTick returns zero or less.
        PlayerPrefs.SetString(getTimeOfferOpenTimeName(), (System.DateTime.Now.Ticks - 36000000000L).ToString());
    }

    public static void setTimeOfferLastTime()
    {
        PlayerPrefs.SetString(getTimeOfferLastTimeName(), System.DateTime.Now.Ticks.ToString());
    }

    public static void resetTime()
    {
        // Empty values make isOfferOpenedTime30M false, getOfferOpenedLastTick -1 and
        // isOfferOpenTimeOverDay true.
        PlayerPrefs.SetString(getTimeOfferOpenTimeName(), string.Empty);
        PlayerPrefs.SetString(getTimeOfferLastTimeName(), string.Empty);
    }
    public static long getOfferOpenedLastTick()
    {
        string offerOpenedLastMin = PlayerPrefs.GetString(getTimeOfferOpenTimeName());
        if (!string.IsNullOrEmpty(offerOpenedLastMin))
        {
            // Ticks left of one hour (36000000000 ticks) since the open time; opened 20 minutes
            // ago gives 40 minutes' worth, and the value turns negative once the hour has passed.
            return ( 36000000000 - (System.DateTime.Now.Ticks - System.Convert.ToInt64(offerOpenedLastMin)));
        }
        return -1;
    }

    public void SetOnClose(OnCBEvent e)
    {
        // Replaces any callback set earlier; ClosePopup runs it once and then clears it.
        this.evt = e;
    }
}
