// Stand-in of the game's web API, the social side: buddies, gifts, invitations and Facebook's calls (Facebook never logs in here, so nobody has a Facebook friend).
using System;
using System.Linq;

namespace GameServer
{
    static partial class Api
    {
        static int s_GiftSeq;

        // Puts a gift of chips in a user's gift box, and tells the user's lobby link (LMBT_NOTICE_NEWTHING, a gift).
        internal static void Give(Account to, int fromUsn, string from, long chips)
        {
            lock (to.Gifts) to.Gifts.Add(new Gift { Seq = System.Threading.Interlocked.Increment(ref s_GiftSeq), SenderUsn = fromUsn, Sender = from, Chips = chips, Sent = DateTime.UtcNow });
            to.Lobby?.Send(FPPacket_LSMC.HPD_NOTICE, FPPacket_LSMC.LMBT_NOTICE_NEWTHING_TAG, b => b.U8((int)LMBT_NOTICE_NEWTHING.Code.EN_GIFT).I32(fromUsn), "a gift from " + from);
        }

        static Http.Answer Friends(Request r)
        {
            Account a = r.User;
            var list = a.Buddies.Select(Accounts.Find).Where(b => b != null).Select(b => new
            {
                BUDDY_USN = b.Usn.ToString(),
                BUDDY_LEVEL = b.Level.ToString(),
                BUDDY_ALIAS = b.Nick ?? "Guest" + b.Usn,
                AVATAR_URL = Avatar,
                GIFT_SEND_DIFF_TIME = "",
                LAST_ACCESS_DIFF_TIME = "0",
                BUDDY_FB_ID = "",
                BUDDY_ACCOUNT = b.Chips.ToString(),
                INVITE_STATS = "",
                FRIENDS = b.PushFriends,
            }).ToArray();
            return Ok(list, list.Length + " buddies");
        }

        // POST (receiver_usn): a gift of 1000 chips from the sender to the receiver.
        static Http.Answer SendGift(Request r)
        {
            Account a = r.User;
            int.TryParse(r["receiver_usn"], out int usn);
            Account to = Accounts.Find(usn);
            if (to == null) return Flat("01", null, "no user " + usn);
            Give(to, a.Usn, a.Nick ?? "Guest" + a.Usn, 1000);
            return Flat("00", new { RECEIVER_USN = usn.ToString() }, "gift to " + usn);
        }

        // GET /GiftBoxReceive/{usn}/{token}[/{page from 1}/{count}]: the gifts waiting, each as its
        // days since sent and a quantity of 1K chips (the row reads "1K CHIP" times the quantity).
        static Http.Answer GiftBoxReceive(Request r)
        {
            Account a = r.User;
            Gift[] gifts;
            lock (a.Gifts) gifts = a.Gifts.ToArray();
            if (int.TryParse(r.Arg(2), out int page) && int.TryParse(r.Arg(3), out int count) && page > 0 && count > 0)
                gifts = gifts.Skip((page - 1) * count).Take(count).ToArray();
            return Ok(gifts.Select(g => new
            {
                SENDER_AVATAR = Avatar,
                SEND_DAY = ((int)(DateTime.UtcNow - g.Sent).TotalDays).ToString(),
                GIFT_SEQ = g.Seq.ToString(),
                SUBJECT = g.Sender,
                ITEM_NAME = "1K CHIP",
                ITEM_QTY = (g.Chips / 1000).ToString(),
            }).ToArray(), gifts.Length + " gifts");
        }

        // POST (gift_seq; 0 takes them all): the gifts' chips go to the account; nothing taken is refused.
        static Http.Answer GiftReceive(Request r)
        {
            Account a = r.User;
            int seq = r.Int("gift_seq");
            Gift[] taken;
            lock (a.Gifts)
            {
                taken = a.Gifts.Where(g => seq == 0 || g.Seq == seq).ToArray();
                a.Gifts.RemoveAll(taken.Contains);
            }
            if (taken.Length == 0) return Flat("01", null, "no gift taken");
            long chips = taken.Sum(g => g.Chips);
            a.Chips += chips;
            return Flat("00", new { RCV_CNT = taken.Length.ToString(), RECEIVE_CHP = chips, ACCOUNT_REAL = a.Chips }, taken.Length + " gifts taken, chips " + a.Chips);
        }

        // POST (buddy_fb_id): an invitation through Facebook, counted.
        static Http.Answer BuddyInvite(Request r)
        {
            Account a = r.User;
            a.Invites++;
            return Flat("00", new { INVITE_CNT = a.Invites.ToString(), PROC_MSG = "" }, "invitations " + a.Invites);
        }

        // Gifts to Facebook friends: nobody here has a Facebook id.
        static Http.Answer SendGiftFacebookFriend(Request r) => Flat("01", null, "no Facebook friend " + r["facebook_id"]);

        static Http.Answer FacebookFriends(Request r) => Ok(new object[0], "no Facebook friends");

        static Http.Answer FacebookShareCheck(Request r) => Ok(new { SHARE_CHECK = 0, ITEM_CNT = 0, ITEM_QTY = 0 }, "no share event");

        static Http.Answer FacebookShareKey(Request r)
        {
            Account a = r.User;
            return Ok(new { SHARE_SEQ = (++a.ShareSeq).ToString() }, "share key " + a.ShareSeq);
        }
    }
}
