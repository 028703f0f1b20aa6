/*
 * Constants for VP: version numbers 1 and 207, plus the seat, table-card and bet-chip counts.
 */
using UnityEngine;

public class FPDefineVP
{
    public const ushort MD_RSL_HI_VERSION = 1;
    public const ushort MD_RSL_LO_VERSION = 207;

    public const int VP_MAX_SEAT =				6;
    public const int VP_TABLE_CARD_SIZE =		5;
    public const int VP_BETCHIP_SIZE =			4;
}
