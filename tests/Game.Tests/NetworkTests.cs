using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using syviTia;
using Xunit;

// The game's packets: how the client writes a request, and how a received packet finds its class and is read.
public class NetworkTests : WorldTest
{
    // What Networker.SendPacket hands to the scrambler: the packet written into a PacketObject's buffer.
    internal static byte[] Written(HS_PK_HEADER packet)
    {
        var po = new PacketObject();
        packet.WritePacket(po.GetWriteBuffer());
        return (byte[])po.GetWriteBuffer().ToArray(typeof(byte));
    }

    // The way over the wire and back: scrambled by HSSendBuffer, taken back by HSRecvBuffer, then
    // the class chosen by the packet's words (as FPFactory does) and read.
    internal static HS_PK_HEADER Received(byte[] raw, Func<int, int, HS_PK_HEADER> factory = null)
    {
        var send = new HSSendBuffer();
        send.InitBuf();
        Assert.True(send.ScramblePacket(raw, (uint)raw.Length));
        var recv = new HSRecvBuffer();
        recv.InitBuf();
        recv.AddRecvData((byte[])send.lpPacket.ToArray(typeof(byte)));
        Assert.True(recv.EndReadWaiting() > 0);
        var po = new PacketObject();
        byte[] data = (byte[])recv.recvPacketData.ToArray(typeof(byte));
        po.SetBytes(data, data.Length);
        byte[] buff = po.GetBytes();
        HS_PK_HEADER pck = (factory ?? FPPacket.CreateHeader)(BitConverter.ToUInt16(buff, 2), BitConverter.ToUInt16(buff, 4));
        Assert.NotNull(pck);
        pck.ReadPacket(buff);
        return pck;
    }

    // Packets as HSSendBuffer scrambles them one after the other, to go over the wire at once.
    internal static byte[] Wire(HSSendBuffer send, params byte[][] packets)
    {
        var wire = new ArrayList();
        foreach (byte[] raw in packets)
        {
            Assert.True(send.ScramblePacket(raw, (uint)raw.Length));
            wire.AddRange(send.lpPacket);
        }
        return (byte[])wire.ToArray(typeof(byte));
    }

    // The next whole packet off a link, taken back by HSRecvBuffer (header and body).
    internal static byte[] NextPacket(NetworkStream stream, HSRecvBuffer recv)
    {
        var buf = new byte[8192];
        while (recv.EndReadWaiting() == 0)
        {
            int got = stream.Read(buf, 0, buf.Length);
            Assert.True(got > 0);
            recv.AddRecvData(buf.Take(got).ToArray());
        }
        byte[] data = (byte[])recv.recvPacketData.ToArray(typeof(byte));
        return data.Take(BitConverter.ToUInt16(data, 0)).ToArray();
    }

    // A server packet: header words, then the body.
    internal static byte[] ServerPacket(int hword, int lword, params byte[][] body)
    {
        byte[] content = body.SelectMany(b => b).ToArray();
        var bytes = new ArrayList();
        bytes.AddRange(BitConverter.GetBytes((ushort)(content.Length + HS_PK_HEADER.header_length)));
        bytes.AddRange(BitConverter.GetBytes((ushort)hword));
        bytes.AddRange(BitConverter.GetBytes((ushort)lword));
        bytes.AddRange(new byte[4]);
        bytes.AddRange(content);
        return (byte[])bytes.ToArray(typeof(byte));
    }

    internal static byte[] Text(string s, int size)
    {
        byte[] b = new byte[size];
        Encoding.UTF8.GetBytes(s).CopyTo(b, 0);
        return b;
    }

    // A body's fields as the wire holds them: bytes, words, ints and longs (little-endian), or parts joined.
    internal static byte[] B(params int[] v) => v.Select(x => (byte)x).ToArray();
    internal static byte[] B(params byte[][] parts) => parts.SelectMany(p => p).ToArray();
    internal static byte[] I16(int v) => BitConverter.GetBytes((ushort)v);
    internal static byte[] I32(params int[] v) => v.SelectMany(BitConverter.GetBytes).ToArray();
    internal static byte[] U32(params uint[] v) => v.SelectMany(BitConverter.GetBytes).ToArray();
    internal static byte[] I64(params long[] v) => v.SelectMany(BitConverter.GetBytes).ToArray();

    // A server packet as NetworkManager.PopPacket hands it on: made and read by FPFactory from its words.
    internal static HS_PK_HEADER Popped(int hword, int lword, params byte[][] body)
    {
        byte[] raw = ServerPacket(hword, lword, body);
        var po = new PacketObject();
        po.SetBytes(raw, raw.Length);
        return Assert.IsAssignableFrom<HS_PK_HEADER>(FPFactory.CreatePacket(po));
    }

    [Fact]
    public void A_present_sent_at_the_table_comes_back_as_the_servers_present_result()
    {
        // As BCPopupGift.OnClickSend fills it.
        var req = new MPCS_PresentSendReq { cFromSeat = 3, cToSeat = -1, nPresentCode = 1207, HWord = 4, LWord = 0x4004 };
        byte[] raw = Written(req);
        Assert.Equal(16, raw.Length);
        Assert.Equal(new byte[] { 16, 0, 4, 0, 0x04, 0x40 }, raw.Take(6).ToArray());

        // The server answers with the same body under MPSC_PRESENT_SEND_RES's tag.
        raw[4] = (byte)(FPPacket.MPSC_PRESENT_SEND_RES_TAG & 0xFF);
        var res = Assert.IsType<MPSC_PRESENT_SEND_RES>(Received(raw));
        Assert.Equal(3, res.cFromSeat);
        Assert.Equal(-1, res.cToSeat);
        Assert.Equal(1207, res.nPresentCode);
        Assert.Equal(16, res.Length);
    }

    // The link's owner, as NetworkManager is to its Networkers.
    class Receiver : SocketReceiver
    {
        public void OnConnected(int id) { }
        public void OnDisconnected(int id) { }
    }

    [Fact]
    public void Packets_sent_or_received_back_to_back_all_cross_the_game_server_link()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // As NetworkManager sets up a link (Start) and connects it (ConnectToServer).
        var net = new Networker();
        net.Initialize(0);
        net.socket_receiver = new Receiver();
        Assert.Equal(0, net.Connect(IPAddress.Loopback.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port));
        using TcpClient client = listener.AcceptTcpClient();
        NetworkStream stream = client.GetStream();
        stream.ReadTimeout = 5000;
        var recv = new HSRecvBuffer();
        recv.InitBuf();
        var send = new HSSendBuffer();
        send.InitBuf();
        byte[] Read() => NextPacket(stream, recv);
        void Write(params byte[][] packets) => stream.Write(Wire(send, packets));
        // As NetworkManager.PopPacket, called each frame.
        PacketObject Pop()
        {
            for (int i = 0; i < 500; i++, Thread.Sleep(10))
                if (net.PopPacket() is PacketObject po) return po;
            return null;
        }

        // The handshake: NetworkManager hands the secret numbers to OnSecretNumRes.
        Assert.Equal(Written(new MPCS_SecretNumReq()), Read());
        uint[] n = { 11, 22, 33, 44, 55, 66, 77, 88 };
        Write(ServerPacket(0xFF00, 0x0002, n.Select(BitConverter.GetBytes).ToArray()));
        recv.SetState(n[3], n[4], n[5], n[6]);
        send.SetState(n[0], n[1], n[2], n[7]);
        net.OnSecretNumRes(Assert.IsType<MPSC_SecretNumRes>(FPFactory.CreatePacket(Pop())).dwSecretNum);
        Assert.Equal(Written(new MPCS_SecretCLRPT()), Read());

        // Two packets sent one after the other both arrive.
        var present = new MPCS_PresentSendReq { HWord = 4, LWord = 0x4004, cFromSeat = 1, cToSeat = 2, nPresentCode = 9 };
        Assert.Equal(0, net.SendPacket(new HSD_AlivePing()));
        Assert.Equal(0, net.SendPacket(present));
        Assert.Equal(Written(new HSD_AlivePing()), Read());
        Assert.Equal(Written(present), Read());

        // Two packets written at once, more than one receive takes (5524 bytes): the rest is
        // already waiting when the next receive starts.
        byte[] first = ServerPacket(0xFF00, 0x0000, new byte[3000]);
        byte[] second = ServerPacket(0xFF00, 0x0000, Enumerable.Repeat((byte)7, 3000).ToArray());
        Write(first, second);
        Assert.Equal(first, Pop()?.GetBytes());
        Assert.Equal(second, Pop()?.GetBytes());

        net.REQUEST_DISCONNECT = true;
        net.Disconnect(9);
        listener.Stop();
    }

    [Fact]
    public void A_link_connects_again_after_it_was_dropped()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var net = new Networker();
        net.Initialize(0);
        net.socket_receiver = new Receiver();
        // As NetworkManager reconnects a dropped lobby link, or links to a second game.
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(0, net.Connect(IPAddress.Loopback.ToString(), port));
            Assert.True(net.CONNECTING && !net.DISCONNECTED);
            using TcpClient client = listener.AcceptTcpClient();
            // Once up, the link asks for the secret numbers; then it is dropped.
            Assert.True(client.GetStream().Read(new byte[64], 0, 64) > 0);
            net.REQUEST_DISCONNECT = true;
            net.Disconnect(9);
            // The dropped socket's last receive ends before the next connect.
            Thread.Sleep(200);
        }
        listener.Stop();
    }

    [Fact]
    public void A_packet_sent_after_a_failed_connect_is_kept_and_connects_again()
    {
        // The managers' scene, whose loading popup shows while the lobby link connects again.
        TestHost.Started();
        UnityEngine.PlayerLoop.LoadScene("ManagerScene");
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var net = new Networker();
        net.Initialize(0);
        net.socket_receiver = new Receiver();
        // As NetworkManager connects the lobby link; nothing listens, so the connect is refused.
        net.SERVER_IP = IPAddress.Loopback.ToString();
        net.SERVER_PORT = port;
        net.Connect();
        for (int i = 0; i < 500 && net.CONNECTING; i++) Thread.Sleep(10);
        Assert.False(net.CONNECTING || net.CONNECTED);

        // The server is back: the packet waits for the log-in, and the link connects again.
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        var ping = new HSD_AlivePing();
        Assert.Equal(0, net.SendPacket(ping));
        Assert.Same(ping, net.retrySendPkt);
        for (int i = 0; i < 500 && !listener.Pending(); i++) Thread.Sleep(10);
        Assert.True(listener.Pending());
        net.REQUEST_DISCONNECT = true;
        net.Disconnect(9);
        listener.Stop();
    }

    [Fact]
    public void A_tag_is_read_within_its_high_word()
    {
        Assert.IsType<MPSC_CONNECT_RES>(FPPacket.CreateHeader(FPPacket.HPD_CONNECT, 0x0002));
        Assert.IsType<MPSC_SOCIAL_INFO>(FPPacket.CreateHeader(FPPacket.HPD_CASINO_SYS, 0x0002));
        Assert.IsType<MPSC_PLAYER_STATE>(FPPacket.CreateHeader(FPPacket.HPD_CASINO_SYS, 0x000B));
        // Under HPD_SYS the same 0x000B is the quest-clear notice, which makes no packet.
        Assert.Null(FPPacket.CreateHeader(FPPacket.HPD_SYS, FPPacket.MPSC_NOTICE_QUESTCLEAR_TAG));
        Assert.Null(FPPacket.CreateHeader(FPPacket.HPD_EVENT, 0x7777));
        Assert.Null(FPPacket.CreateHeader(0x00FF, FPPacket.MPSC_QUEST_COMPLETE_TAG));
    }

    [Fact]
    public void Fixed_width_text_is_padded_and_too_long_text_is_left_out()
    {
        var buf = new ArrayList();
        HS_PK_HEADER.WriteASCIIArray(buf, "abc", 8);
        Assert.Equal(new byte[] { 0x61, 0x62, 0x63, 0, 0, 0, 0, 0 }, (byte[])buf.ToArray(typeof(byte)));
        Assert.Equal("abc", HS_PK_HEADER.ReadASCIIArray((byte[])buf.ToArray(typeof(byte)), 0, 8));

        HS_PK_HEADER.WriteASCIIArray(buf, "toolongtext", 8);
        Assert.Equal(8, buf.Count);
    }

    [Fact]
    public void A_read_past_the_end_of_a_short_packet_gives_zero()
    {
        byte[] buff = { 1, 2, 3, 4, 5, 6 };
        Assert.Equal(0x0605u, N_BitConverter.ToUInt16(buff, 4));
        Assert.Equal(0u, N_BitConverter.ToUInt32(buff, 4));
        Assert.Equal(0L, N_BitConverter.ToInt64(buff, 0));
        Assert.Equal(0, N_BitConverter.ToInt8(buff, 6));
    }
}
