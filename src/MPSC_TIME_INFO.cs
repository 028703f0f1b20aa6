using System.Collections;

public class MPSC_TIME_INFO : HS_PK_HEADER
{
    public byte bTimerType;    // 서버가 날리는 타이머 설정
    public byte bTime;         // 유저가 행동할 수 있는 시간
    public sbyte cSeat;         // 타이머 적용이 되는 유저의 Seat 번호
    /// <summary>
    /// timeId is not read from the body, so it keeps its default unless set elsewhere.
    /// </summary>
    public int timeId;

    public enum TimerType
    {
        eTI_HIDE = 0x00,		// 패킷에서 타이머가 삭제되어야 함을 알려줌
        eTI_NORMAL = 0x01,	// 일반 타이머 
        eTI_LOCK = 0x02	// 일정시간 타이머와 커맨드를 처리할 수 있는 시간을 제한 하는 타이머
    }

    public MPSC_TIME_INFO() {}

    /// <summary>
    /// Body is 3 bytes. eTI_HIDE with any time removes the timer.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bTimerType = buff[index];
        index += sizeof(byte);
        bTime = buff[index];
        index += sizeof(byte);
        cSeat = (sbyte)buff[index];
        index += sizeof(byte);

        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {
    }
}
