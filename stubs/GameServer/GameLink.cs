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

        // Each later request goes to the game type's handler, but for those every game type sends alike.
        public static void Request(Link link, Packet p)
        {
            if (Common(link, p)) return;
            if (link.Game == null || !link.Game.OnRequest(link, p))
                p.Note += link.Game == null ? " (no handler for this game type yet)" : " (not taken by " + link.Game.GetType().Name + ")";
        }

        // What every game's scene sends alike: leaving, a chat line or emoticon, a change of table,
        // the store's opening, a present to a seat.
        static bool Common(Link link, Packet p)
        {
            Account a = link.Account;
            sbyte seat = link.Game?.UserSeat ?? -1;
            switch ((p.HWord, p.LWord))
            {
                // AndroidManager.sendConnectClose: the user's chips as the server holds them. The client drops
                // the link on it (OnGotoCasinoLobby), which ends this one; a close from this side first would
                // read to the client as a lost link, which it connects again.
                case (FPPacket.HPD_CONNECT, FPPacket.MPCS_CONNECT_CLOSE_REQ_TAG):
                    p.Read(r => new MPCS_CONNECT_CLOSE_REQ());
                    link.Send(FPPacket.HPD_CONNECT, FPPacket.MPSC_CONNECT_CLOSE_RES_TAG, b => b.U8(seat).I64(a.Chips), "seat " + seat + " chips " + a.Chips);
                    return true;
                // ChatLabel.OnSubmit, CasinoEmoticon.OnEmoticon (type 1): relayed to the table as a player's (type 6) from the sender's seat.
                case (FPPacket.HPD_SYS, FPPacket.MPBT_MSG_TAG):
                    var m = p.Read(r =>
                    {
                        var q = new MPBT_MSG { bType = r.U8(), cSeat = (sbyte)r.U8(), bSiteKey = r.U8(), bPlatform = r.U8(), wAddedNullLength = r.U16() };
                        q.pMsg = r.Utf16(2 * q.wAddedNullLength);
                        return q;
                    });
                    link.Send(FPPacket.HPD_SYS, FPPacket.MPBT_MSG_TAG, b => b.U8((int)MPBT_MSG.Type.eB_CHAT_PLAYER).U8(seat).U8(m.bSiteKey).U8(m.bPlatform)
                        .U16(m.pMsg.Length + 1).Raw(System.Text.Encoding.Unicode.GetBytes(m.pMsg)).U16(0), "\"" + m.pMsg + "\" from seat " + seat);
                    return true;
                // A change of table: the lobby's table of the blind option (Lobby: one a blind option, numbered
                // as the option), unless the user sits there already: then none (table 0, the game's failure box).
                case (FPPacket_R.HPD_PLAY_R, FPPacket_R.MPCS_TRANSFER_REQ_TAG):
                    p.Read(r => new MPCS_TransferReq());
                    int table = Math.Max(1, (int)link.Connect.wBlindOptionNo);
                    if (table == link.Connect.wTableNo) table = 0;
                    link.Send(FPPacket_R.HPD_PLAY_R, FPPacket_R.MPSC_TRANSFER_INFO_TAG, b => b.Raw(127, 0, 0, 1).U16(Server.TcpPort).U8(1).U16(table),
                        table == 0 ? "no other table" : "table " + table + " at 127.0.0.1:" + Server.TcpPort);
                    return true;
                // AndroidManager.sendInAppReqPack: the store may open; the purchase goes on to billing (unpaid).
                case (FPPacket.HPD_SYS, FPPacket.MPCS_STORE_OPEN_REQ_TAG):
                    p.Read(r => new MPCS_STORE_OPEN_REQ());
                    link.Send(FPPacket.HPD_SYS, FPPacket.MPSC_STORE_OPEN_RES_TAG);
                    return true;
                // BCPopupGift.OnClickSend: the present's price (BC5StaticValue, by its code) taken from the sender's chips.
                case (FPPacket.HPD_EVENT, FPPacket.MPCS_PRESENT_SEND_REQ_TAG):
                    var g = p.Read(r => new MPCS_PresentSendReq { cFromSeat = (sbyte)r.U8(), cToSeat = (sbyte)r.U8(), nPresentCode = r.I32() });
                    long price = BC5StaticValue.playerGiftListPrice[Math.Max(0, Array.IndexOf(BC5StaticValue.playerGiftListSpriteName, g.nPresentCode.ToString()))];
                    a.Chips -= price;
                    link.Send(FPPacket.HPD_EVENT, FPPacket.MPSC_PRESENT_SEND_RES_TAG, b => b.U8(g.cFromSeat).U8(g.cToSeat).I32(g.nPresentCode),
                        "present " + g.nPresentCode + " to seat " + g.cToSeat + ", " + price + " taken, chips " + a.Chips);
                    return true;
            }
            return false;
        }
    }
}
