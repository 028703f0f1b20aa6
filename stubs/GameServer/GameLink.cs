// Stand-in of the game's game server: the game link's connect, then each game type's handler (Games/).
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer.Games;

namespace GameServer
{
    static class GameLink
    {
        // Game type -> its handler's class: every IGameHandler in this program.
        static readonly Dictionary<int, Type> s_Handlers = typeof(GameLink).Assembly.GetTypes()
            .Where(t => typeof(IGameHandler).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
            .SelectMany(t => ((IGameHandler)Activator.CreateInstance(t)).GameTypes.Select(g => (g, t)))
            .ToDictionary(x => x.g, x => x.t);

        // MPCS_R_ConnectReq -> MPSC_CONNECT_RES for the asked game type (NetworkManager.OnConnected(1)
        // writes it; LoginPacketProcess loads the game's scene on the answer), then the game's handler.
        public static void Enter(Link link, Packet p)
        {
            MPCS_R_ConnectReq q = p.Read(r => new MPCS_R_ConnectReq
            {
                wClientType = r.U16(), wVersionHigh = r.U16(), wVersionLow = r.U16(), bPlatform = r.U8(), bLanguage = r.U8(),
                wTableNo = r.U16(), bConnectType = r.U8(), bEvent = r.U8(), nUserNo = r.I32(), szLoginToken = r.Text(33),
                bAutoSitdownType = r.U8(), cSeat = (sbyte)r.U8(), wBlindOptionNo = r.U16(),
            });
            link.Name = "game " + q.wClientType;
            p.Note = " usn " + q.nUserNo + " table " + q.wTableNo + " blind " + q.wBlindOptionNo;
            Account a = Accounts.Find(q.nUserNo);
            if (a == null || a.Token != q.szLoginToken)
            {
                // A user or token the stand-in doesn't know: the game's multi-log-in refusal, which
                // sends the client back to its log-in page.
                link.Send(FPPacket.HPD_SYS, FPPacket.MPBT_SYS_ERROR_TAG,
                    b => b.U8((int)MPBT_SYS_ERROR.Type.eSE_DISCONNECT).U32((uint)MPBT_SYS_ERROR.SepcificCode.WB_ERROR_MULTI_LOGIN).U16(p.HWord).U16(p.LWord),
                    "code " + (int)MPBT_SYS_ERROR.SepcificCode.WB_ERROR_MULTI_LOGIN + " (unknown user or token)");
                return;
            }
            link.Account = a;
            link.Connect = q;
            a.Game = link;
            link.Send(FPPacket.HPD_CONNECT, FPPacket.MPSC_CONNECT_RES_TAG,
                b => b.I32(a.Usn).U8(a.Level).I64(0).U8(1).I64(0), "game " + q.wClientType);
            if (s_Handlers.TryGetValue(q.wClientType, out Type t)) link.Game = (IGameHandler)Activator.CreateInstance(t);
            if (link.Game != null) link.Game.OnEnter(link);
            else p.Note += " (no handler for game type " + q.wClientType + " yet)";
        }

        // Each later request goes to the game type's handler.
        public static void Request(Link link, Packet p)
        {
            if (link.Game == null || !link.Game.OnRequest(link, p))
                p.Note += link.Game == null ? " (no handler for this game type yet)" : " (not taken by " + link.Game.GetType().Name + ")";
        }
    }
}
