using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Xunit;
using static NetworkTests;

// The game server's end of the game link: a loopback listener that the client's game link
// (NetworkManager's Networker 1) connects to, as NetworkManager.ConnectToGame makes it. The
// handshake's first request is read and left unanswered, so both sides keep their first scramble
// states; each request is read back through the game's own buffers.
sealed class GameLink : IDisposable
{
    readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
    readonly TcpClient m_Client;
    readonly NetworkStream m_Stream;
    readonly HSRecvBuffer m_Recv = new HSRecvBuffer();
    readonly HSSendBuffer m_Send = new HSSendBuffer();

    public GameLink()
    {
        m_Recv.InitBuf();
        m_Send.InitBuf();
        m_Listener.Start();
        Assert.Equal(0, NetworkManager.ConnectToGame("127.0.0.1", (ushort)((IPEndPoint)m_Listener.LocalEndpoint).Port));
        m_Client = m_Listener.AcceptTcpClient();
        m_Stream = m_Client.GetStream();
        m_Stream.ReadTimeout = 5000;
        Assert.Equal(Written(new MPCS_SecretNumReq()), Request());
    }

    // The next request the client sent, whole (header and body).
    public byte[] Request() => NextPacket(m_Stream, m_Recv);

    // The next request of these words (others, such as the quest list, are passed over).
    public byte[] Request(int hword, int lword)
    {
        for (int i = 0; i < 20; i++)
        {
            byte[] raw = Request();
            if (Words(raw) == (hword, lword)) return raw;
        }
        throw new Xunit.Sdk.XunitException("no request " + hword + "/" + lword);
    }

    public static (int, int) Words(byte[] raw) => (BitConverter.ToUInt16(raw, 2), BitConverter.ToUInt16(raw, 4));

    // An answer written to the link, its body from its fields in wire order (bytes, words, ints,
    // longs, byte arrays); it returns once the client's receive has queued it for
    // NetworkManager.PopPacket.
    public void Answer(int hword, int lword, params object[] fields)
    {
        var queue = (ICollection)typeof(syviTia.Networker).GetField("_just_received", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(NetworkManager.getNetworker(1));
        int queued = queue.Count;
        m_Stream.Write(Wire(m_Send, ServerPacket(hword, lword, Body(fields))));
        for (int i = 0; i < 500 && queue.Count == queued; i++) System.Threading.Thread.Sleep(10);
    }

    public static byte[] Body(object[] fields)
    {
        var m = new MemoryStream();
        var w = new BinaryWriter(m);
        foreach (object f in fields)
            switch (f)
            {
                case byte b: w.Write(b); break;
                case sbyte b: w.Write(b); break;
                case ushort s: w.Write(s); break;
                case int i: w.Write(i); break;
                case uint u: w.Write(u); break;
                case long l: w.Write(l); break;
                case byte[] a: w.Write(a); break;
                default: throw new ArgumentException(f?.GetType().Name);
            }
        return m.ToArray();
    }

    // The client drops the link first, as the game leaves a table (its socket's last receive then
    // finds it closed and ends quietly); then this end closes.
    public void Dispose()
    {
        NetworkManager.instance.DisconnectFromGame();
        m_Client.Dispose();
        m_Listener.Stop();
    }
}
