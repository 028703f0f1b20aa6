/// <summary>
/// Reel sounds of the JW machine, as indexes into the scene's sound player list.
/// </summary>
public class JWSndPlayer
{
    public enum eSndList
    {
        eKum_LowSymbol_Snd = 30,
        eWildLine_Snd = 31,
    }

    public enum eKumHighSymbolSnd
    {
        eSonGokHighSnd = 32,
        ePigHighSnd = 33,
        eSaoSaoSnd = 34,
    }
}
