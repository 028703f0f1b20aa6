/// <summary>
/// Byte widths of the packet fields the table games read: byte, word (16 bits), dword (32 bits)
/// and long (64 bits).
/// </summary>
public class MS_PK_HEADER
{
    public const int SIZE_BYTE = sizeof(byte);
    public const int SIZE_WORD = sizeof(ushort);
    public const int SIZE_DWORD = sizeof(uint);
    public const int SIZE_LONG = sizeof(long);
}
