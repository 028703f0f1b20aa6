/// <summary>
/// Sounds of the DF screen, as indexes into the scene's sound player list.
/// </summary>
public enum eSLSndIdx
{
    uiClick = 1,
    freespinGet = 30,
    freezyStart = 31,
    earthQuake = 32,
}
