/// <summary>
/// Dice button sounds of the sic bo table, as indexes into the scene's sound player list.
/// </summary>
public enum GSSoundEnum
{
    sic_btn_down = 30,
    sic_btn_up = 31,
    sic_dice_roll = 32,
}
