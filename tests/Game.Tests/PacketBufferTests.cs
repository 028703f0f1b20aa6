using System.Linq;
using Xunit;

// The game server's packet buffers: what HSSendBuffer makes ready to send, HSRecvBuffer takes back.
public class PacketBufferTests
{
    static byte[] Scrambled(byte[] payload)
    {
        var send = new HSSendBuffer();
        send.InitBuf();
        Assert.True(send.ScramblePacket(payload, (uint)payload.Length));
        return (byte[])send.lpPacket.ToArray(typeof(byte));
    }

    static HSRecvBuffer Receiver(byte[] packet)
    {
        var recv = new HSRecvBuffer();
        recv.InitBuf();
        recv.AddRecvData(packet);
        return recv;
    }

    [Fact]
    public void A_packet_still_short_of_its_length_waits()
    {
        byte[] packet = Scrambled(new byte[20]);
        HSRecvBuffer recv = Receiver(packet.Take(packet.Length - 1).ToArray());
        Assert.Equal(0, recv.EndReadWaiting());
    }

    [Fact]
    public void A_changed_byte_fails_the_digest_check()
    {
        byte[] packet = Scrambled(Enumerable.Range(0, 16).Select(i => (byte)i).ToArray());
        packet[packet.Length - 3] ^= 0x40;
        Assert.Equal(0, Receiver(packet).EndReadWaiting());
    }
}
