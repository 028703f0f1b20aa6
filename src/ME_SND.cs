/// <summary>
/// Effect sounds of the Blazing top board and the Cosmic Wild star light, as indexes into the
/// scene's sound player list.
/// </summary>
public enum ME_SND
{
    ME_DoorAni = 20,
    ME_DoorClose,
    ME_BonusNum,
    ME_BonusMoney,
    ME_BonusMoneyFreeSpin,
    ME_BonusClose,
    ME_BlazingWinNum,
    ME_CosmicWildDropNum1,
    ME_CosmicWildHit,
    ME_CosmicWildStarGet,
}
