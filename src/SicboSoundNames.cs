/// <summary>
/// Dice sounds of the sic bo table, as indexes into the scene's sound player list.
/// </summary>
public enum SicboSoundNames
{
    fx_hitBottom = 20,
    fx_hitdice,
    fx_hitwall,
    fx_season,
    fx_near_win,
    fx_take_dice,
    fx_dice_brilliant,
}
