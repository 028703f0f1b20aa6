/// <summary>
/// AudioManager sound numbers of the hold'em table's bet chips, small, middle and large stacks;
/// QHBetChipAni plays the same ones as AudioManager.sound.
/// </summary>
public class AUDIOID
{
    public const int BETCHIP_1 = (int)AudioManager.sound.BET_CHIP_S;
    public const int BETCHIP_2 = (int)AudioManager.sound.BET_CHIP_M;
    public const int BETCHIP_3 = (int)AudioManager.sound.BET_CHIP_L;
}
