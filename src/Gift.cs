/*
 * Plain record of one gift entry, all text fields except the item quantity.
 */
using System;
using UnityEngine;

public class Gift
{
    public String sNick;

    public String sGift;
    public String sDay;

    public String sGiftSeq;

    public String sAvatarUrl;	// Avatar ImageUrl

    public Int32 iItemQty;
}
