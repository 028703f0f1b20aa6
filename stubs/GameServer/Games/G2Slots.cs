// Stand-in of the game's game server: what the slot machines that queue their spin request (G2) are all sent.
using System;
using System.Linq;

namespace GameServer.Games
{
    static class G2Slots
    {
        static readonly Random s_Random = new Random();

        // MPSC_SL_OPTION_INFO: no bet or auto-spin level limits, the auto-spin counts.
        internal static void Options(Link link) =>
            link.Send(FPPacketSL.HPD_SL_COMMON, FPPacketSL.MPSC_SL_OPTION_INFO_TAG, b =>
            {
                for (int i = 0; i < 8; i++) b.U32(0);
                foreach (uint n in new uint[] { 10, 20, 50, 100 }) b.U32(n);
            });

        // MPSC_CHANGE_ACCOUNT: the user's chips moved from the account into play (the money a spin checks).
        internal static void IntoPlay(Link link) =>
            link.Send(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, b => b.I64(-link.Account.Chips).I64(link.Account.Chips), "in play " + link.Account.Chips);

        // Symbol ids drawn at random, 1-based as the reels read them.
        internal static byte[] Draw(int count, int maxId) => Enumerable.Range(0, count).Select(_ => (byte)s_Random.Next(1, maxId + 1)).ToArray();

        // MPSC_STAGE_CLEAR, after each result: the next spin may go.
        internal static void StageClear(Link link) => link.Send(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG);
    }
}
