/// <summary>
/// Battle sounds of the EQ machine, as indexes into the scene's sound player list.
/// </summary>
public enum EQ_SND_TYPE
{
    COIN_MOVE = 30,
    FIRE_ATTACK_SMALL = 31,
    FIRE_ATTACK_BIG = 32,
    F_ATTACK_HIT = 33,
    F_DAMAGE_SMALL = 34,
    F_DAMAGE_BIG = 35,
    WAIN_ATTACK_SMALL = 36,
    WAIN_ATTACK_BIG = 37,
    W_ATTACK_HIT = 38,
    W_DAMAGE_SMALL = 39,
    W_DAMAGE_BIG = 40,
}
