/// <summary>
/// Data holder for a room's game type, number, sender and send time.
/// </summary>
public class GcmRoomState
{
    public byte game_type;
    public int room_no;
    public string send_time;
    public int senderId;
}
