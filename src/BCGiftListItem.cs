/*
 * One entry in the gift list. SetGift loads the name, price and level limit for a gift index from
 * the BC5StaticValue gift arrays, and the price setter keeps the label in step. A click passes the
 * item to callback.
 */
using UnityEngine;

public class BCGiftListItem : MonoBehaviour
{
    public string giftName;
    private long _price;
    public int idx;
    public int levelLimit = 1;

    public UILabel lbl_price;
    public UISprite sprite;

    public Callback callback;

    /// <summary>
    /// Every assignment rewrites the label, so lbl_price must be set before price is.
    /// </summary>
    public long price
    {
        set
        {
            _price = value;

            lbl_price.text = GameManager.Instance.ToStringMoney(_price, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        get
        {
            return _price;
        }
    }

    /// <summary>
    /// _idx must be 0–43; for 0 the sprite becomes "1_1", the price 10 and the level limit 1.
    /// </summary>
    public void SetGift(int _idx)
    {
        idx = _idx;
        giftName = BC5StaticValue.playerGiftListSpriteName[idx].ToString();
        price = BC5StaticValue.playerGiftListPrice[idx];

        sprite.spriteName = giftName + "_1";
        levelLimit = BC5StaticValue.playerGiftListLevelLimit[idx];
    }

    public void BlindGift()
    {
        sprite.gameObject.SetActive(false);
        lbl_price.gameObject.SetActive(false);
    }

    public void OnClick()
    {
        if (callback != null)
        {
            callback(this);
        }
    }

    public delegate void Callback(BCGiftListItem item);
}
