/// <summary>
/// Reads one byte as a STATE value. A byte above 6 still converts, giving an unnamed enum value
/// rather than an error.
/// </summary>
public class MS_TOUR_STATE
{
    public enum STATE
    {
        NONE,
        Stand_By,
        On,
        Off,
        Result,
        Crash,
        Delete
    }

    public STATE bState;

    // packet READ
    public int ReadContents(byte[] buff, int index)
    {
        bState = (STATE)buff[index]; index++;

        return index;
    }
}
