/*
 * Fills one offer row: the base and special amounts are formatted as money, the bonus ratio gets a
 * "%" suffix and the price a "$ " prefix.
 */
using UnityEngine;

public class OfferItem : MonoBehaviour {

    public UILabel labelBaseInfo;
    public UILabel labelBonusRatio;
    public UILabel labelSpecialInfo;
    public UILabel labelSpecialPrice;

    public void SetOfferItem(OfferList list)
    {
        this.labelBaseInfo.text = GameManager.Instance.ToStringMoney(list.lBaseInfo, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);

		this.labelBonusRatio.text = list.lBonusRatio + "%";
		this.labelSpecialInfo.text = GameManager.Instance.ToStringMoney(list.lSpecialInfo, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		this.labelSpecialPrice.text = "$ " + list.sPayment;
	}
}
