// Stand-in of the game's game server: bingo's table (game type 13), as BingoManager's handlers read it.
using System;
using System.Linq;
using G = FPPacketBG;
using F = FPPacket;

namespace GameServer.Games
{
    // The player alone at the table. On entry the bet steps' levels, the table info and the seat;
    // the client then asks its social board and checks its packet counts, and the first game is
    // called. A game: the boards bought (the bet taken from the chips and added to the level points
    // the seat and the result give), the boards' numbers and the balls drawn at random, the player's
    // marked cells, and when the balls have run out the result: no bingo is counted and nothing is
    // paid. The client's next-game call is answered in kind.
    public sealed class Bingo : TableGame
    {
        public override int[] GameTypes => new[] { 13 };

        const int Boards = FPDefineBG.BG_MAX_BOARDS_COUNT, Balls = 75;
        // The four bet steps are the table's minimum bet times these.
        static readonly long[] ChipTimes = { 1, 2, 5, 10 };

        long[] m_Chips;
        byte[] m_Jackpot;
        bool m_Playing;

        public override void OnEnter(Link link)
        {
            int step = Step(link);
            m_Chips = ChipTimes.Select(t => t * MinBet(link)).ToArray();
            m_Jackpot = Draw(6);
            Account a = link.Account;
            // The level each bet step asks for: none locked.
            link.Send(G.HPD_BG, G.MPSC_BG_OPTION_INFO_TAG, b => { for (int i = 0; i < Boards; i++) b.U32(1); }, "no bet step locked");
            link.Send(G.HPD_BG, G.MPSC_BG_TABLE_INFO_TAG, b =>
            {
                b.U32(link.Connect.wTableNo).U8(step).U32(0).U8(0);
                foreach (int m in new[] { 1, 2, 5, 10 }) b.U16(m);
                foreach (long c in m_Chips) b.I64(c);
                b.Raw(new byte[Boards]).Raw(10, 30, 100).Raw(m_Jackpot);
            }, "step " + step + ", cards of " + string.Join("/", m_Chips));
            // Auto-sit: all the chips into play.
            MySeat = 0;
            link.Send(F.HPD_PLAY, F.MPSC_SEATDOWN_CASINO_TAG,
                b => b.U8(MySeat).U32(FPDefine.MD_ST_SITDOWN).I64(0).I64(a.Chips).U8(a.Level).I64(a.LevelPoint).U8(a.Level).I64(0), "seat " + MySeat + ", chips " + a.Chips);
        }

        public override bool OnRequest(Link link, Packet p)
        {
            Account a = link.Account;
            switch ((p.HWord, p.LWord))
            {
                case (F.HPD_CASINO_SYS, F.MPCS_SOCIAL_INFO_REQ_TAG):
                    p.Read(r => new MPCS_EMPTY());
                    link.Send(F.HPD_CASINO_SYS, F.MPSC_SOCIAL_INFO_TAG,
                        b => b.I64(0).I64(0).I64(10).I32(1).U8(1).I32(a.Usn).Text(a.Id, 51).U16(0).Text(a.Nick, 33).I64(0), "the player alone");
                    return true;
                case (G.HPD_BG, G.MPCS_BG_CHECK_INDEX_TAG):
                {
                    // The client's counts stand: nothing to reset. The first game is called.
                    var q = p.Read(r => new MPCS_BG_CHECK_INDEX { nSendIdx = r.I32(), nRecvIdx = r.I32() });
                    link.Send(G.HPD_BG, G.MPSC_BG_INDEX_INFO_TAG, b => b.U8(0).I32(q.nSendIdx).I32(q.nRecvIdx), "counts " + q.nSendIdx + "/" + q.nRecvIdx);
                    if (!m_Playing) link.Send(G.HPD_BG, G.MPBT_BG_NEXT_GAME_TAG, null, "next game");
                    return true;
                }
                case (G.HPD_BG, G.MPBT_BG_NEXT_GAME_TAG):
                    p.Read(r => new MPBT_BG_NEXT_GAME());
                    m_Playing = false;
                    link.Send(G.HPD_BG, G.MPBT_BG_NEXT_GAME_TAG, null, "next game");
                    return true;
                case (G.HPD_BG, G.MPCS_BGIDX_BUY_BOARDS_TAG):
                {
                    var q = p.Read(r => new MPCS_BGIDX_BUY_BOARDS { bBoardsCnt = r.U8(), bBetPerCardIdx = r.U8() });
                    int boards = Math.Clamp((int)q.bBoardsCnt, 1, Boards);
                    long bet = m_Chips[Math.Clamp((int)q.bBetPerCardIdx, 0, m_Chips.Length - 1)] * boards;
                    Take(link, bet);
                    a.LevelPoint += bet;
                    m_Playing = true;
                    p.Note = " " + boards + " boards, bet " + bet + ", chips " + a.Chips;
                    // Each board's 24 numbers (the centre is free), then the 32 balls and the 4 bonus balls.
                    link.Send(G.HPD_BG, G.MPSC_BGIDX_START_GAME_TAG, b =>
                    {
                        b.U8(boards).U8(q.bBetPerCardIdx).Raw(m_Jackpot);
                        for (int i = 0; i < Boards; i++)
                        {
                            byte[] cells = Draw(FPDefineBG.BG_MAX_CELLS - 1);
                            b.Raw(cells.Take(12).Append((byte)0).Concat(cells.Skip(12)).ToArray());
                        }
                        b.Raw(Draw(FPDefineBG.BG_MAX_NORMAL_NUMBER + FPDefineBG.BG_MAX_BONUS_NUMBER));
                    }, "boards and balls drawn");
                    return true;
                }
                case (G.HPD_BG, G.MPCS_BGIDX_SELECT_CELL_TAG):
                {
                    var q = p.Read(r =>
                    {
                        var s = new MPCS_BGIDX_SELECT_CELL { bUsedBallCnt = r.U8(), bSelectCnt = r.U8() };
                        s.lpSelectCell = Enumerable.Range(0, s.bSelectCnt).Select(i => new MS_BG_SELECT_CELL { bBoardIdx = r.U8(), bSelectIdx = r.U8() }).ToArray();
                        return s;
                    });
                    p.Note = " " + q.bSelectCnt + " cells after " + q.bUsedBallCnt + " balls";
                    // No cell sent with it: the balls have run out (BingoBoardManager.onBallEnd).
                    if (q.bSelectCnt == 0 && m_Playing)
                    {
                        m_Playing = false;
                        link.Send(G.HPD_BG, G.MPSC_BGIDX_RESULT_INFO_TAG, b => b.Raw(new byte[Boards]).I64(0).I64(0).I64(0).I64(0).Raw(new byte[Boards]).I64(0).I64(a.LevelPoint),
                            "no bingo, paid 0, level points " + a.LevelPoint);
                    }
                    return true;
                }
                case (G.HPD_BG, G.MPCS_BGIDX_CHANGE_TIME_TAG):
                    p.Read(r => new MPCS_BGIDX_CHANGE_TIME { bCurrentTime = r.U8() });
                    return true;
            }
            return false;
        }

        // Distinct numbers from 1 to 75, in the order drawn.
        static byte[] Draw(int count) => Enumerable.Range(1, Balls).OrderBy(n => Random.Shared.Next()).Take(count).Select(n => (byte)n).ToArray();
    }
}
