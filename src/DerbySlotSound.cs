/// <summary>
/// Music of the Derby machine, as indexes into the scene's sound player list.
/// </summary>
public class DerbySlotSound
{
    public class BGM
    {
        public const int DERBYSLOT_BGM_2 = 2;
    }
}
