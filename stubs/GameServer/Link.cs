// Stand-in of the game's game server: one TCP connection (the lobby link or a game link) over the game's own packet buffers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using GameServer.Games;
using syviTia;

namespace GameServer
{
    public sealed class Link
    {
        readonly Socket m_Socket;
        readonly HSRecvBuffer m_Recv = new HSRecvBuffer();
        readonly HSSendBuffer m_Send = new HSSendBuffer();
        readonly List<string> m_Sent = new List<string>();
        bool m_Handling;

        // "lobby", or "game N" once the game link's connect names its game type.
        public string Name = "lobby";
        // The user, from the log-in or the game link's connect.
        public Account Account;
        // The game link's connect request (game type, table, blind option), and the game type's handler.
        public MPCS_R_ConnectReq Connect;
        public IGameHandler Game;
        // Set once the client has gone; a handler's own timer can stop on it.
        public bool Closed { get; private set; }

        internal Link(Socket socket)
        {
            m_Socket = socket;
            m_Recv.InitBuf();
            m_Send.InitBuf();
        }

        // Reads until the client closes: each whole packet, as Networker.OnReceive takes them.
        internal void Run()
        {
            var buf = new byte[8192];
            int n;
            try
            {
                while ((n = m_Socket.Receive(buf)) > 0)
                {
                    m_Recv.AddRecvData(buf.Take(n).ToArray());
                    while (m_Recv.EndReadWaiting() > 0)
                        Handle(new Packet(((byte[])m_Recv.recvPacketData.ToArray(typeof(byte))).Take((int)m_Recv.recvPacketSize).ToArray()));
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            Closed = true;
            m_Socket.Close();
            Server.Log(Name + " closed");
        }

        // One request at a time per link; its answers make its one log line.
        void Handle(Packet p)
        {
            lock (m_Sent)
            {
                m_Sent.Clear();
                m_Handling = true;
                try
                {
                    if (p.HWord == FPPacket_LSMC.HSD_PK_SYSTEM) System(p);
                    else if (Connect != null) GameLink.Request(this, p);
                    else if (p.HWord == FPPacket_R.HPD_CONNECT_R && p.LWord == FPPacket_R.MPCS_R_CONNECT_REQ_TAG) GameLink.Enter(this, p);
                    else Lobby.Answer(this, p);
                }
                catch (Exception e)
                {
                    p.Note += " (" + e.GetType().Name + ": " + e.Message + ")";
                }
                m_Handling = false;
                Server.Log(Name + " " + Tag(p.HWord, p.LWord) + " " + p.Name + p.Note + " -> " + (m_Sent.Count > 0 ? string.Join("; ", m_Sent) : "nothing sent"));
            }
        }

        // The handshake as Networker.OnSecretNumRes mirrors it, and the ping echoed.
        void System(Packet p)
        {
            switch (p.LWord)
            {
                case FPPacket_LSMC.HSD_PK_REQ_SECRET_NUM:
                    p.Read(r => new MPCS_SecretNumReq());
                    uint[] n = Enumerable.Range(0, 8).Select(i => (uint)Random.Shared.Next(1, int.MaxValue)).ToArray();
                    Send(FPPacket_LSMC.HSD_PK_SYSTEM, FPPacket_LSMC.HSD_PK_RES_SECRET_NUM, b => { foreach (uint v in n) b.U32(v); });
                    // The client receives with n0, n1, n2, n7 and sends with n3..n6.
                    m_Send.SetState(n[0], n[1], n[2], n[7]);
                    m_Recv.SetState(n[3], n[4], n[5], n[6]);
                    break;
                case FPPacket_LSMC.HSD_PK_RPT_CL_SECRET:
                    p.Read(r => new MPCS_SecretCLRPT());
                    p.Note = ": handshake done";
                    break;
                case FPPacket_LSMC.HSD_PK_ALIVE_PING:
                    p.Read(r => new HSD_AlivePing());
                    Send(FPPacket_LSMC.HSD_PK_SYSTEM, FPPacket_LSMC.HSD_PK_ALIVE_PING);
                    break;
            }
        }

        // Sends one answer, its body written field by field as the client's ReadContent reads it.
        // It is first read as the client's socket thread reads it (FPFactory): one the client can't
        // read to its end is not sent, as it would end the client's process. Sent outside a request
        // (from a handler's own timer), it logs a line of its own.
        public void Send(int hword, int lword, Action<Body> write = null, string note = null)
        {
            lock (m_Sent)
            {
                if (Closed) return;
                if (!m_Handling) m_Sent.Clear();
                SendChecked(hword, lword, write, note);
                if (!m_Handling) Server.Log(Name + " unasked -> " + string.Join("; ", m_Sent));
            }
        }

        void SendChecked(int hword, int lword, Action<Body> write, string note)
        {
            var body = new Body();
            write?.Invoke(body);
            byte[] inner = BitConverter.GetBytes((ushort)(HS_PK_HEADER.header_length + body.Bytes.Count))
                .Concat(BitConverter.GetBytes((ushort)hword)).Concat(BitConverter.GetBytes((ushort)lword))
                .Concat(new byte[4]).Concat(body.Bytes).ToArray();
            string what = Tag(hword, lword) + " ";
            if (inner.Length > MaxPacket)
            {
                m_Sent.Add(what + "NOT SENT, " + inner.Length + " bytes is over the packet buffers' size");
                return;
            }
            try
            {
                Quiet.Reading = true;
                var po = new PacketObject();
                po.SetBytes(inner, inner.Length);
                HS_PK_HEADER read = FPFactory.CreatePacket(po);
                int end = read?.ReadPacket(inner) ?? inner.Length;
                what += read == null ? "(a tag the client drops)" : read.GetType().Name + (end < inner.Length ? " (the client reads " + end + " of " + inner.Length + " bytes)" : "");
            }
            catch (Exception e)
            {
                m_Sent.Add(what + "NOT SENT, the client can't read it: " + e.GetType().Name);
                return;
            }
            finally
            {
                Quiet.Reading = false;
            }
            m_Sent.Add(what + (note == null ? "" : " " + note));
            m_Send.ScramblePacket(inner, (uint)inner.Length);
            try
            {
                m_Socket.Send((byte[])m_Send.lpPacket.ToArray(typeof(byte)));
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                m_Sent[m_Sent.Count - 1] += " (not delivered, the client has gone)";
            }
        }

        // HSSendBuffer's limit (HSD_RPK_MAX_SIZE, 4400) less its longest envelope header (12 + 11).
        const int MaxPacket = 4400 - 23;

        // A line of the handler's own, beside the one line per request.
        public void Log(string line)
        {
            Server.Log(Name + " " + line);
        }

        static string Tag(int hword, int lword) => hword.ToString("X4") + "/" + lword.ToString("X4");
    }

    // One request as the client wrote it: its words and bytes, read field by field (as the
    // request class's WriteContent wrote them) into the game's own request class.
    public sealed class Packet
    {
        public readonly ushort HWord, LWord;
        public readonly byte[] Bytes;
        // The request class's name and a note, for the log line.
        public string Name = "?", Note = "";
        int m_At = HS_PK_HEADER.header_length;

        internal Packet(byte[] bytes)
        {
            Bytes = bytes;
            HWord = BitConverter.ToUInt16(bytes, 2);
            LWord = BitConverter.ToUInt16(bytes, 4);
        }

        public byte U8() => Bytes[m_At++];
        public ushort U16() { m_At += 2; return BitConverter.ToUInt16(Bytes, m_At - 2); }
        public int I32() { m_At += 4; return BitConverter.ToInt32(Bytes, m_At - 4); }
        public uint U32() { m_At += 4; return BitConverter.ToUInt32(Bytes, m_At - 4); }
        public long I64() { m_At += 8; return BitConverter.ToInt64(Bytes, m_At - 8); }
        public string Text(int width) { m_At += width; return HS_PK_HEADER.ReadASCIIArray(Bytes, m_At - width, width); }
        public string Utf16(int width) { m_At += width; return HS_PK_HEADER.ReadUTF16Array(Bytes, m_At - width, width); }

        // Fills the request class from the fields; written again by its own WriteContent, it must
        // give the bytes the client sent, else the log line says so.
        public T Read<T>(Func<Packet, T> fill) where T : HS_PK_HEADER
        {
            T req = fill(this);
            Name = typeof(T).Name;
            var again = new ArrayList();
            req.HWord = HWord;
            req.LWord = LWord;
            req.WritePacket(again);
            if (!Bytes.SequenceEqual((byte[])again.ToArray(typeof(byte)))) Note += " (read otherwise than its class writes it)";
            return req;
        }
    }

    // An answer's body, field by field; text is fixed width, NUL-padded, cut to its field.
    public sealed class Body
    {
        internal readonly List<byte> Bytes = new List<byte>();

        public Body U8(int v) { Bytes.Add((byte)v); return this; }
        public Body U16(int v) { Bytes.AddRange(BitConverter.GetBytes((ushort)v)); return this; }
        public Body I32(int v) { Bytes.AddRange(BitConverter.GetBytes(v)); return this; }
        public Body U32(uint v) { Bytes.AddRange(BitConverter.GetBytes(v)); return this; }
        public Body I64(long v) { Bytes.AddRange(BitConverter.GetBytes(v)); return this; }
        public Body F32(float v) { Bytes.AddRange(BitConverter.GetBytes(v)); return this; }
        public Body Raw(params byte[] v) { Bytes.AddRange(v); return this; }

        public Body Text(string s, int width)
        {
            byte[] b = Encoding.UTF8.GetBytes(s ?? "");
            Bytes.AddRange(b.Take(width));
            Bytes.AddRange(new byte[Math.Max(0, width - b.Length)]);
            return this;
        }
    }

    // The game's classes log (Debug.Log) as they read; Link.Send's reading of an answer is kept
    // out of the stand-in's output.
    sealed class Quiet : TextWriter
    {
        [ThreadStatic] internal static bool Reading;
        readonly TextWriter m_Out;

        internal Quiet(TextWriter output) { m_Out = output; }

        public override Encoding Encoding => m_Out.Encoding;
        public override void Write(char value) { if (!Reading) m_Out.Write(value); }
        public override void Write(string value) { if (!Reading) m_Out.Write(value); }
        public override void WriteLine(string value) { if (!Reading) m_Out.WriteLine(value); }
        public override void Flush() => m_Out.Flush();
    }
}
