/// <summary>
/// FSB definitions: the free-spin kinds of the bonus pick, none chosen yet being 0.
/// </summary>
public class FSBEnum
{
    public enum EFSBFreeSpinType
    {
        NONE = 0,
    }
}
