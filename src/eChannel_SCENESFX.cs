/// <summary>
/// Video poker sounds, as indexes into the scene's sound player list: the buttons and cards, and
/// one per winning hand.
/// </summary>
public enum eChannel_SCENESFX
{
    SFX_BUTTON = 1,
    SFX_FLICK,
    SFX_SICBO_FLICK,
    SFX_DOUBLEUP,
    SFX_JACK_OR_BETTER,
    SFX_TWO_PAIR,
    SFX_THREE_A_KIND,
    SFX_STRIAGHT,
    SFX_FLUSH,
    SFX_FULLHOUSE,
    SFX_TWO_A_KIND,
    SFX_STRIAGHT_FLUSH,
    SFX_ROYAL_FLUSH,
}
