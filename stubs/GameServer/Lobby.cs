// Stand-in of the game's game server: the lobby link's answers (the log-in, and the lobby's requests that CasinoLobby.OnPacket takes).
using System;
using System.Collections.Generic;
using System.Linq;
using L = FPPacket_LSMC;

namespace GameServer
{
    static class Lobby
    {
        const int NoId = (int)LMSC_LOGIN_RES2.Code.ER_NO_ID, WrongPw = (int)LMSC_LOGIN_RES2.Code.ER_PASSushort;

        public static void Answer(Link link, Packet p)
        {
            switch ((p.HWord, p.LWord))
            {
                case (L.HPD_MOBILE, L.LMCS_M_GUESTMEMBER_REQ_TAG): Guest(link, p); return;
                case (L.HPD_LM_SYNC, L.LMCS_LOGIN_REQ2_TAG): LogIn(link, p); return;
                case (L.HPD_LM_DATA, L.LMCS_LOGIN_BY_TOKEN_REQ3_TAG): LogInByToken(link, p); return;
            }
            Account a = link.Account;
            if (a == null)
            {
                p.Note = " (not logged in)";
                return;
            }
            switch ((p.HWord, p.LWord))
            {
                case (L.HPD_LM_ASK, L.LMCS_USER_PROFILE_REQ_TAG):
                {
                    var q = p.Read(r => new LMCS_UserProfileReq { nUserNo = r.I32() });
                    Account u = Accounts.Find(q.nUserNo);
                    link.Send(L.HPD_LM_ASK, L.LMSC_USER_PROFILE_RES_TAG,
                        b => b.Text(u?.Nick, 33).Text(u?.Id, 51).Text("", 3).U8(u?.Level ?? 0).U16(0).I32(q.nUserNo), u == null ? "nobody" : u.Nick);
                    return;
                }
                case (L.HPD_MOBILE, L.LMCS_M_USERACCOUNT_INFO_REQ_TAG):
                {
                    var q = p.Read(r => new LMCS_M_USERACCOUNT_INFO_REQ { dwReqIndex = r.U32() });
                    link.Send(L.HPD_MOBILE, L.LMSC_M_USERACCOUNT_INFO_RES_TAG,
                        b => b.U32(q.dwReqIndex).I32(0).I64(a.Chips).I64(a.Chips).I64(0).I64(a.Chips).U8(a.Level).I64(0), "chips " + a.Chips);
                    return;
                }
                // No ad event runs here (the ads stand-in never shows an ad): -1 is "not in an event".
                case (L.HPD_LOBBY_SYS, L.LMCS_ADEVENT_CHECK_REQ_TAG):
                    p.Read(r => new LMCS_ADEVENT_CHECK_REQ());
                    link.Send(L.HPD_LOBBY_SYS, L.LMSC_ADEVENT_CHECK_RES_TAG, b => b.I32(-1).I32(0), "no ad event");
                    return;
                case (L.HPD_LOBBY_SYS, L.LMCS_ADEVENT_GET_REQ_TAG):
                    p.Read(r => new LMCS_ADEVENT_GET_REQ { nEventSeq = r.I32() });
                    link.Send(L.HPD_LOBBY_SYS, L.LMSC_ADEVENT_GET_RES_TAG, b => { b.I32(-1); for (int i = 0; i < 12; i++) b.I32(0); }, "no ad event");
                    return;
                case (L.HPD_LOBBY_SYS, L.LMCS_ADEVENT_SET_REQ_TAG):
                    p.Read(r => new LMCS_ADEVENT_SET_REQ { nEventSeq = r.I32(), bADType = r.U8() });
                    link.Send(L.HPD_LOBBY_SYS, L.LMSC_ADEVENT_SET_RES_TAG, b => b.I32(-1), "no ad event");
                    return;
                case (L.HPD_MOBILE, L.LMCS_LOGIN_POPUP_CHK_REQ_TAG):
                    p.Read(r => new LMCS_LOGIN_POPUP_CHK_REQ { nBuddyCount = r.I32(), nEventSeq = r.I32(), nEventSeq2 = r.I32() });
                    link.Send(L.HPD_MOBILE, L.LMSC_LOGIN_POPUP_CHK_RES_TAG, b => PopupCheck(b, a), "daily bonus " + (a.AttendedOn == DateTime.UtcNow.Date ? "taken" : "due"));
                    return;
                case (L.HPD_MOBILE, L.LMCS_ATTENDANCE_INFO_REQ_TAG):
                {
                    var q = p.Read(r => new LMCS_ATTENDANCE_INFO_REQ { nBuddyCount = r.I32() });
                    bool taken = a.AttendedOn == DateTime.UtcNow.Date;
                    // 22: today's reward is taken (CasinoLobby.DailyCheckCallback).
                    link.Send(L.HPD_MOBILE, L.LMSC_ATTENDANCE_INFO_RES_TAG,
                        b => b.U8(taken ? 22 : 0).I32(a.AttendCount + (taken ? 0 : 1)).I32(q.nBuddyCount).I64(0).I64(FriendBonus * q.nBuddyCount).I64(FriendBonus * q.nBuddyCount),
                        taken ? "taken today" : "day " + (a.AttendCount + 1));
                    return;
                }
                case (L.HPD_MOBILE, L.LMCS_ATTENDANCE_REWARD_REQ_TAG):
                {
                    var q = p.Read(r => new LMCS_ATTENDANCE_REWARD_REQ { nBuddyCount = r.I32() });
                    if (a.AttendedOn == DateTime.UtcNow.Date)
                    {
                        link.Send(L.HPD_MOBILE, L.LMSC_ATTENDANCE_REWARD_RES_TAG, b => b.U8(22).I32(0).I64(a.Chips).I32(a.AttendCount).I32(q.nBuddyCount).U8(0).I32(0), "taken today");
                        return;
                    }
                    // The wheel (N_DailyBonus) has 15 slots; a slot's day reward is the stand-in's own,
                    // times the days attended, plus the friends' bonus.
                    int slot = Random.Shared.Next(15), reward = 1000 * (slot + 1);
                    a.AttendedOn = DateTime.UtcNow.Date;
                    a.AttendCount++;
                    a.Chips += (long)reward * a.AttendCount + FriendBonus * q.nBuddyCount;
                    link.Send(L.HPD_MOBILE, L.LMSC_ATTENDANCE_REWARD_RES_TAG,
                        b => b.U8(0).I32(1).I64(a.Chips).I32(a.AttendCount).I32(q.nBuddyCount).U8(slot).I32(reward), "slot " + slot + " chips " + a.Chips);
                    return;
                }
                // One tournament a day, all day (UTC), on the lobby's first five slot machines at blind step 1.
                case (L.HPD_LOBBY, L.LMCS_TOURNAMENT_LIST_REQ_TAG):
                {
                    p.Read(r => new MPCS_EMPTY());
                    long day = new DateTimeOffset(DateTime.UtcNow.Date).ToUnixTimeSeconds();
                    link.Send(L.HPD_LOBBY, L.LMSC_TOURNAMENT_LIST_RES_TAG, b =>
                    {
                        b.U16(1).U8((int)MS_TOUR_STATE.STATE.On).I32((int)(day / 86400)).I64(10000000).U8(1);
                        for (int i = 0; i < 5; i++) b.U8(TourGames[i]);
                        for (int i = 0; i < 5; i++) b.U16(1);
                        for (int i = 0; i < 5; i++) b.I64(Small(1));
                        b.Text("Daily Cup", 64).I32((int)day).I32((int)(day + 86400));
                    }, "the day's tournament");
                    return;
                }
                // The day's tournament and its players: the users whose game link is in one of its games at its blind option.
                case (L.HPD_LOBBY, L.LMCS_TOURNAMENT_REPORT_REQ_TAG):
                {
                    p.Read(r => new MPCS_EMPTY());
                    long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    int players = Accounts.All().Count(x => x.Game != null && !x.Game.Closed && x.Game.Connect.wBlindOptionNo == 1 && TourGames.Contains((byte)x.Game.Connect.wClientType));
                    link.Send(L.HPD_LOBBY, L.LMSC_TOURNAMENT_REPORT_RES_TAG, b => b.I32((int)now).U16(1).I32((int)(now / 86400)).I32(players), "the day's tournament, " + players + " playing");
                    return;
                }
                // A known coupon passes the check (asking its serial if it has one); an unknown one is 2 (CasinoLobby's STRING_COUPON_FAIL3).
                case (L.HPD_LOBBY_SYS, L.LMCS_COUPONE_CHECK_REQ_TAG):
                {
                    var q = p.Read(r => new LMCS_COUPONE_CHECK_REQ { nUserNo = r.I32(), szCouponNo = r.Text(33) });
                    bool known = Coupons.TryGetValue(q.szCouponNo, out var c);
                    link.Send(L.HPD_LOBBY_SYS, L.LMSC_COUPONE_CHECK_RES_TAG, b => b.I32(known ? 0 : 2).U8(c.Serial != null ? 1 : 0),
                        !known ? "no such coupon" : c.Serial != null ? "coupon known, its serial asked" : "coupon known");
                    return;
                }
                case (L.HPD_LOBBY_SYS, L.LMCS_COUPONE_USE_REQ_TAG):
                {
                    var q = p.Read(r => new LMCS_COUPONE_USE_REQ { nUserNo = r.I32(), szCouponNo = r.Text(33), szSerialNo = r.Text(33) });
                    int code = UseCoupon(a, q.szCouponNo, q.szSerialNo);
                    link.Send(L.HPD_LOBBY_SYS, L.LMSC_COUPONE_USE_RES_TAG, b => b.I32(code).I64(code == 0 ? Coupons[q.szCouponNo].Chips : 0), "code " + code);
                    return;
                }
                case (L.HPD_MOBILE, L.LMCS_M_BLINDLIST_GET_REQ_TAG):
                {
                    var q = p.Read(r => new LMCS_M_BLINDLIST_GET_REQ { dwReqIndex = r.U32(), bGameType = r.U8() });
                    link.Send(L.HPD_MOBILE, L.LMSC_M_BLINDLIST_GET_RES_TAG, b =>
                    {
                        b.U32(q.dwReqIndex).I32(0);
                        for (int step = 1; step <= 6; step++)
                            b.I64(0).U8(q.bGameType).U16(step).U8(step).I64(Small(step)).I64(2 * Small(step)).I64(0).I64(100 * Small(step)).I64(10 * Small(step));
                        b.U16(1).I64(0).I64(0).I64(1000);
                    }, "game " + q.bGameType + ", 6 blinds");
                    return;
                }
                case (L.HPD_MOBILE, L.LMCS_M_GAMESERVER_INFO_REQ_TAG):
                {
                    var q = p.Read(r => new LMCS_M_GAMESERVER_INFO_REQ { dwReqIndex = r.U32(), bGameType = r.U8(), nBlindOptionNo = r.I32(), nGameServerVersion = r.I32(), bSuitedChannel = r.U8() });
                    // The client connects to the text address (N_gameServerConnector.OnServerInfoResult).
                    link.Send(L.HPD_MOBILE, L.LMSC_M_GAMESERVER_INFO_RES_TAG,
                        b => b.U32(q.dwReqIndex).I32(0).U8(1).Raw(127, 0, 0, 1).U16(Server.TcpPort).Text("127.0.0.1", 32), "game " + q.bGameType + " at 127.0.0.1:" + Server.TcpPort);
                    return;
                }
                case (L.HPD_MOBILE, L.LMCS_M_TABLELIST_REQ_TAG):
                {
                    var q = p.Read(r => new LMCS_MTableListReq { bSINo = r.U8() });
                    link.Send(L.HPD_MOBILE, L.LMSC_M_TABLELIST_RES_TAG, b =>
                    {
                        b.U8(q.bSINo).U8(6);
                        for (int step = 1; step <= 6; step++) b.U16(step).I64(Small(step)).I64(2 * Small(step)).I64(0).I32(0);
                    }, "game " + q.bSINo + ", 6 channels");
                    return;
                }
                case (L.HPD_MOBILE, L.LMCS_M_TABLEINFO_REQ_TAG):
                {
                    var q = p.Read(r => new LMCS_MTableInfoReq { bSINo = r.U8(), wTalbeOptionNo = r.U16(), isBotPlayer = r.U8() });
                    // One table per blind option, numbered as the option.
                    link.Send(L.HPD_MOBILE, L.LMSC_M_TABLEINFO_RES_TAG,
                        b => b.Raw(127, 0, 0, 1).U16(Server.TcpPort).U16(q.wTalbeOptionNo), "table " + q.wTalbeOptionNo + " at 127.0.0.1:" + Server.TcpPort);
                    return;
                }
            }
            p.Note = " (no answer in the stand-in)";
        }

        // The day's tournament's games: the lobby's first five slot machines.
        static readonly byte[] TourGames = N_LobbyManager.slotGameInfo.Take(5).Select(g => (byte)g.gameNo).ToArray();

        // The coupons known here (a code of 16 letters): their chips, a gift in the box, and the serial asked
        // after the check (none: the web API's /CouponUse takes the code).
        static readonly Dictionary<string, (long Chips, string Serial)> Coupons = new Dictionary<string, (long, string)>
        {
            ["WELCOMECHIPS2024"] = (50000, null), ["LUCKYSERIAL77777"] = (77000, "777777"),
        };

        // Uses a coupon, once for each user: 0, 22 (no such coupon, or not its serial) or 27 (used already),
        // the codes the game handles (CasinoLobby and N_CouponPop: STRING_COUPON_FAIL3, STRING_COUPON_FAIL2).
        internal static int UseCoupon(Account a, string code, string serial)
        {
            if (!Coupons.TryGetValue(code, out var c) || c.Serial != serial) return 22;
            lock (a.Coupons) if (!a.Coupons.Add(code)) return 27;
            Api.Give(a, 0, "Coupon", c.Chips);
            return 0;
        }

        // The stand-in's own amounts: a blind step's small bet (100, 1000, ...) and the bonus per friend.
        internal static long Small(int step) => 100L * (long)Math.Pow(10, step - 1);
        const long FriendBonus = 1000;

        // A new guest, or the one this device signed up before.
        static void Guest(Link link, Packet p)
        {
            var q = p.Read(r =>
            {
                var g = new LMCS_M_GUESTMEMBER_REQ { dwReqIndex = r.U32(), wMCVersion = r.U16(), bPlatform = r.U8(), bSiteKey = r.U8(), szPhoneType = r.Text(8) };
                int uuid = r.U16(), guid = r.U16();
                g.cServiceType = r.U8();
                int version = r.U8();
                g.dwPublicIP = r.U32();
                g.bPhoneAuthPopup = r.U8();
                g.szPhoneUUID = r.Text(uuid);
                g.szPhoneGUID = r.Text(guid);
                g.szClientVersion = r.Text(version);
                return g;
            });
            Account a = string.IsNullOrEmpty(q.szPhoneUUID) ? null : Accounts.FindBy(x => x.Device == q.szPhoneUUID);
            if (a == null)
            {
                a = Accounts.Create();
                a.Device = q.szPhoneUUID;
                a.Id = "guest" + a.Usn;
                a.Nick = "Guest" + a.Usn;
                // The client logs in with the token as its password, a 16-character field.
                a.Token = Guid.NewGuid().ToString("N").Substring(0, 16);
            }
            link.Send(L.HPD_MOBILE, L.LMSC_M_GUESTMEMBER_RES_TAG,
                b => b.U32(q.dwReqIndex).I32(0).Text(a.Id, 51).I32(a.Usn).Text(a.Token, 33).Text(a.Token, 16).Text(a.Nick, 33), "result 0 " + a.Id + " usn " + a.Usn);
        }

        static void LogIn(Link link, Packet p)
        {
            var q = p.Read(r => new LMCS_LoginReq2 { szID = r.Text(51), szPW = r.Text(16), bSiteKey = r.U8(), bPlatform = r.U8(), bLanguage = r.U8(), wMCVersion = r.U16(), bForceLoginYN = r.U8() });
            Account a = Accounts.FindBy(x => x.Id == q.szID);
            p.Note = " " + q.szID;
            LoggedIn(link, a, a == null ? NoId : a.Token != q.szPW ? WrongPw : 0, L.HPD_LM_SYNC, L.LMSC_LOGIN_RES2_TAG, q.bSiteKey, q.bPlatform);
        }

        // The game acts on a refused token log-in only for ER_ALREADY_LOGINED (it shows its box and
        // goes back to the log-in page; NetworkManager.LoginPacketProcess), so that is the refusal.
        static void LogInByToken(Link link, Packet p)
        {
            var q = p.Read(r => new LMCS_LoginByTokenReq3 { szID = r.Text(51), szLoginToken = r.Text(33), bSiteKey = r.U8(), bPlatform = r.U8(), bLanguage = r.U8(), wMCVersion = r.U16() });
            Account a = Accounts.FindBy(x => x.Id == q.szID && x.Token == q.szLoginToken);
            p.Note = " " + q.szID;
            LoggedIn(link, a, a == null ? (int)LMSC_LOGIN_RES2.Code.ER_ALREADY_LOGINED : 0, L.HPD_LM_DATA, L.LMSC_LOGIN_BY_TOKEN_RES2_TAG, q.bSiteKey, q.bPlatform);
        }

        // LMSC_LOGIN_RES2 (and its token twin): the user's record (MS_DBLoginInfo2), then the code.
        // On code 0 the web API's service key goes first: the result sets the lobby scene, which
        // stops the client taking packets until the lobby is in, and the lobby waits for the key
        // (SceneManager.GotoSceneWithLoadFromCacheOrDownload).
        static void LoggedIn(Link link, Account a, int code, int hword, int lword, int site, int platform)
        {
            if (code != 0) a = null;
            link.Account = a;
            if (a != null) a.Lobby = link;
            if (a != null) link.Send(L.HPD_LM_SYNC, L.LMSC_APIKEY_INFO_TAG, b => b.Text(a.ServiceKey, 65), "service key");
            link.Send(hword, lword, b => b
                .I32(1).I64(a?.Chips ?? 0).U16(0).I64(0).I64(0).U8(a?.Level ?? 0).I64(0)
                .Text(a?.Token, 33).I32(a?.Usn ?? 0).Text(a?.Nick, 33).U8(site).U8(platform).U8(0).Text("", 64).U8(0).Text("", 3).U8(0).U8(0)
                .Raw(new byte[5]).U8(code), "code " + code + (a == null ? " (refused)" : " usn " + a.Usn));
        }

        // LMSC_LOGIN_POPUP_CHK_RES: no pending order (a status 0 is one the lobby would show), the
        // beginner attendance (event 1) while its seven days aren't all taken; the order table (a
        // turn for each of the lobby's popups, by place) holds the daily bonus at turn 1 (due unless
        // taken today), the beginner attendance at turn 2 and the daily big wheel's offer at turn 3.
        static void PopupCheck(Body b, Account a)
        {
            b.U8(0).U8(a.AttendedOn == DateTime.UtcNow.Date ? 1 : 0).I32(a.AttendanceDays < 7 ? 1 : 0).U8(0).I32(0).I32(0).U8(0).I32(0).Text("", 64)
             .U8(0).U8(0).U8(0).U8(0).Text("", 64).U8(1).I64(0).I64(0).I64(0).F32(0).I32(0)
             .I32(0).I32(0).Text("", 32).I64(0)
             .U8(0).I64(0).I64(0).I64(0).Text("", 100)
             .U8(0).Text("", 64).U8(1).I64(0).I64(0).I64(0).F32(0).I32(0)
             .U8(0).Text("", 64).U8(1).U8(0).I64(0).I32(0)
             .U16(14).U16(1).U16(2);
            for (int i = 2; i < 13; i++) b.U16(0);
            b.U16(3);
        }
    }
}
