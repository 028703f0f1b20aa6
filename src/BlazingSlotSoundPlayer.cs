/// <summary>
/// Button sounds of the Blazing machine, as indexes into the scene's sound player list.
/// </summary>
public class BlazingSlotSoundPlayer
{
    public class eFxSoundType
    {
        public const int FX_SELECTCLICK = 1;
    }
}
