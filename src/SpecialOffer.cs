/*
 * Runs a special-offer popup fed by JSON API replies. An order-count reply decides whether the
 * popup is brought into view or replaced by the store. An offer-list reply fills the item slots
 * and the list that purchases are matched against. Buying requires a successful offer load, and
 * closing runs a one-shot callback set through SetOnClose. A parse failure or a non-00 status goes
 * through FailedResponseApi, which closes the popup and shows a network error.
 */
using UnityEngine;
using System.Collections.Generic;


///현재 팝업에 나오는 스페셜 오픈 정보
public class OfferList
{
    /// <summary>
    /// After loading, lBaseInfo holds the offer's seq rather than base_info, because BuyItem
    /// matches on it.
    /// </summary>
    public long lBaseInfo;
    public int lBonusRatio;
    public long lSpecialInfo;
    public string sPayment;
}

public class SpecialOffer : MonoBehaviour {

    public GameObject[] goItem;
    private GameObject goMy = null;
    public UISprite spriteDiscount;

    private bool bDidLoad;
    private List<OfferList> lists;

    private OnCBEvent evt;

    void Awake() 
    {
        goMy = this.gameObject;
        bDidLoad = false;
    }

    void Start()
    {
        // Parked at z 1000 until OrderCountResponseApi finds existing orders and moves it to the
        // origin.
        goMy.transform.position = new Vector3(0, 0, 1000);
    }

    public void OrderCountResponseApi(string p_item)
    {
        string tmp = p_item;
        Debug.Log("ResponseApi => " + tmp);
        SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(tmp);
        if (node != null)
        {
            string errMsg = string.Empty;
            SimpleJSON.JSONNode test = node["proc_stat"];
            if (test != null)
            {
                errMsg = test.Value;
            }
            // The pre-order sequence and key are stored on AndroidManager before the status check,
            // so they are kept even when the status fails.
            SimpleJSON.JSONNode tmpJson2 = node["pre_order_seq"];
            if (tmpJson2 != null)
            {
                AndroidManager.Instance._pre_order_seq = tmpJson2.Value;
            }

            SimpleJSON.JSONNode tmpJson3 = node["pre_order_key"];
            if (tmpJson3 != null)
            {
                AndroidManager.Instance._pre_order_key = tmpJson3.Value;
            }
            Debug.Log("결과 에러코드 => " + errMsg);

            if (errMsg.Equals("00"))
            {
                // Sums order_cnt over ORDER_COUNT. For example, counts 0 and 2 give 2 and show the
                // popup, while all zeros or a missing array close it and open the store.
                int totalCount = 0;
                int tmpCount = 0;
                SimpleJSON.JSONNode arrChipInfoNode = node["ORDER_COUNT"];
                if (arrChipInfoNode != null)
                {
                    tmpCount = arrChipInfoNode.Count;
                }
                for (int i = 0; i < tmpCount; ++i)
                {
                    totalCount += arrChipInfoNode[i]["order_cnt"].AsInt;
                    Debug.Log("Robin Order Count Test : " + arrChipInfoNode[i]["order_cnt"].AsInt);
                }

                if (totalCount == 0)
                {
                    ClosePopup();
                    PopupManager.Instance.ShowStore();
                }
                else
                {
                    goMy.transform.position = new Vector3(0, 0, 0);
                }
            }
            else
            {
                FailedResponseApi();
            }
        }
        else
        {
            FailedResponseApi();
        }
    }


    ///API호출과 같이 데이터가 처리되는 함수
    public void ResponseApi(string p_item)
    {
        string tmp = p_item;
        Debug.Log("ResponseApi => " + tmp);
        SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(tmp);
        if (node != null)
        {
            string errMsg = string.Empty;
            SimpleJSON.JSONNode test = node["proc_stat"];
            if (test != null)
            {
                errMsg = test.Value;
            }
            Debug.Log("결과 에러코드 => " + errMsg);

            if (errMsg.Equals("00"))
            {
                SimpleJSON.JSONNode tmpJson = node["SPECIAL_OFFER_LIST"];
                if (tmpJson != null)
                {
                    // Only the first offer's type picks the banner: 2 uses one sprite and any
                    // other value uses the other.
                    if (int.Parse(tmpJson[0]["offer_type"].Value) == 2)
                    {
                        spriteDiscount.spriteName = "popup_specialOffer_HeyThere_2";
                    }
                    else
                    {
                        spriteDiscount.spriteName = "popup_specialOffer_HeyThere_3";
                    }

                    // The list is reused across replies, so a second load replaces the offers
                    // rather than adding to them.
                    if (lists == null)
                    {
                        lists = new List<OfferList>();
                    }
                    else
                    {
                        lists.Clear();
                    }

                    for (int i = 0; i < tmpJson.Count; ++i)
                    {
                        OfferList temp = new OfferList();
                        temp.lBaseInfo = long.Parse(tmpJson[i]["base_info"].Value);
                        temp.lBonusRatio = int.Parse(tmpJson[i]["bonus_ratio"].Value);
                        temp.lSpecialInfo = long.Parse(tmpJson[i]["special_info"].Value);
                        temp.sPayment = tmpJson[i]["special_price"].Value;

                        // Offers beyond the goItem array are not displayed; they are
                        // skipped.
                        if (i < goItem.Length && goItem[i])
                        {
                            // The buy button is renamed to the offer's seq, and BuyItem reads that
                            // name back as the purchase key.
                            UIButton btn = SHttpUtils.GetChildComponent<UIButton>(goItem[i], "buyButton");
                            btn.name = tmpJson[i]["seq"].Value;
                            // The slot receives the offer before lBaseInfo is overwritten with
                            // seq.
                            goItem[i].SendMessage("SetOfferItem", temp);

                            temp.lBaseInfo = long.Parse(tmpJson[i]["seq"].Value);
                            lists.Add(temp);
                        }
                    }
                }

                // Set on any 00 status, even when SPECIAL_OFFER_LIST is absent.
                bDidLoad = true;
            }
            else
            {
                FailedResponseApi();
            }
        }
        else
        {
            FailedResponseApi();
        }
    }
    ///API호출시 데이터 획득에 실패할시 처리
    public void FailedResponseApi()
    {
        bDidLoad = false;
        ClosePopup();
        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG);
        
    }

    ///Item 선택시 호출되는 함수
    public void BuyItem()
    {
        // Needs a prior successful ResponseApi, and the clicked button's name must be an integer
        // seq.
        if (!bDidLoad)
        {
            Debug.Log("스페셜오퍼 정보를 받지 못하였습니다");
            return;
        }
        if (string.IsNullOrEmpty(UIButton.current.name))
            return;
        string key = UIButton.current.name;
        Debug.Log("상점 인앱 구매 : " + key);

        AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT();
        int compare = int.Parse(key);
        // The first offer whose seq matches supplies item_info. With no match, lastOffer keeps its
        // defaults, and InAppBuy is still called with the key.
        foreach (OfferList value in lists)
        {
            if (value.lBaseInfo == compare)
            {
                AndroidManager.Instance.lastOffer.item_info = value.lSpecialInfo.ToString();
                AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.SPECIAL;
                break;
            }
        }
        AndroidManager.Instance.InAppBuy(key);
    }

    ///스페셜 오퍼에서 닫는 버튼 이벤트
    public void ClosePopup()
    {
        // The callback runs at most once per SetOnClose because it is cleared right after the
        // call.
        PopupManager.Instance.ClosePanelPopup(goMy);
        if (evt != null)
        {
            evt();
            evt = null;
        }
    }

    public void SetOnClose(OnCBEvent e)
    {
        evt = e;
    }
}
