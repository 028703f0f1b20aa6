/// <summary>
/// Kinds of reel light of the Blazing reels (BlazingReelLight.StartLightAni): the light that comes
/// on when a reel lands.
/// </summary>
public enum LIGHT_SIDE
{
    DOWN = 0,
}
