/*
 * Adds nothing to MPSC_NOTICE_JACKPOT; its fields and parsing are inherited unchanged.
 */
using UnityEngine;

public class LMSC_NOTICE_JACKPOT : MPSC_NOTICE_JACKPOT
{
    public LMSC_NOTICE_JACKPOT()
	{
	}
}
