/// <summary>
/// Sounds of the Sollevia bonus wheels, as indexes into the scene's sound player list.
/// </summary>
public enum ME_ObjectType_SoundSource
{
    lobbySliceOpen = 40,
    bonusWheel1,
    bonusWheel2,
    bonusWheel3,
    bonusStop1,
    bonusStop2,
    bonusStop3,
    bonusBoom1,
    bonusBoom2,
    bonusBoom3,
}
