// Stand-in of the game's web API, the store and billing: offers are listed, nothing is ever paid (every purchase, order and paid box answers unpaid).
using System.Linq;

namespace GameServer
{
    static partial class Api
    {
        // The store's offers, as bi.sql's ALL_OFFER_LIST holds the basic ones: seq, type, chips, price, bonus ratio.
        static readonly (int Seq, int Type, long Chips, float Price, int Ratio)[] s_Offers =
        {
            (11, 1, 300000, 1.99f, 0), (12, 1, 900000, 4.99f, 30), (13, 1, 4000000, 19.99f, 60),
            (21, 9, 3000000, 9.99f, 100), (31, 4, 2000000, 2.99f, 50), (41, 10, 1000000, 4.99f, 0),
        };

        // "99" under Result: nothing was paid; the game keeps the store's purchase unconsumed (first digit 3 or more).
        static Http.Answer Unpaid(Request r) => Flat2("99", "unpaid");

        // No payment key: the game turns purchases off for the session.
        static Http.Answer PaymentPublicKey(Request r) => new Http.Answer("{\"PAYMENT_PUBLIC_KEY\":\"\"}", "no payment key (unpaid)");

        static Http.Answer OrderCount(Request r) => new Http.Answer(
            "{\"Result\":{\"PROC_STAT\":\"00\",\"PROC_MSG\":\"\",\"PRE_ORDER_SEQ\":\"\",\"PRE_ORDER_KEY\":\"\"},\"List\":[]}", "no orders");

        // The monthly package: never bought.
        static Http.Answer PaymentMonthCheck(Request r) => Ok(new { PAYMENT_CHK = false, ORDER_ID = "", TIME_CHK = 0 }, "no monthly package");

        static Http.Answer PaymentMonth(Request r) => r.Body.ContainsKey("order_id") ? Unpaid(r) : Ok(new object[0], "no monthly package");

        static Http.Answer PremiumOfferList(Request r) => Ok(s_Offers.Where(o => o.Type == 9).Select(o => new
        {
            SEQ = o.Seq, ITEM_NO = o.Seq, ITEM_NAME = "premium_" + o.Seq, BASE_PRICE = o.Price * 2, SPECIAL_PRICE = o.Price,
            SPECIAL_INFO = o.Chips.ToString(), BONUS_RATIO = o.Ratio, CHIP_10DAYS_CNT = o.Chips / 10, CHIP_20DAYS_CNT = o.Chips / 10, CHIP_30DAYS_CNT = o.Chips / 10,
        }).ToArray(), "premium offer");

        // GET /SpecialOffer/{usn}/{token}/{channel}: this one reads its code as Result.ProcStat.
        static Http.Answer SpecialOffer(Request r) => new Http.Answer("{\"Result\":{\"ProcStat\":\"00\"},\"List\":" + System.Text.Json.JsonSerializer.Serialize(
            s_Offers.Where(o => o.Type == 1).Select(o => new { SEQ = o.Seq.ToString(), SPECIAL_INFO = o.Chips.ToString(), BONUS_RATIO = o.Ratio.ToString(), SPECIAL_PRICE = o.Price }).ToArray()) + "}",
            "special offers");

        static Http.Answer LimitedOffer(Request r) => Ok(s_Offers.Where(o => o.Type == 4)
            .Select(o => new { SEQ = o.Seq.ToString(), OFFER_TYPE = o.Type.ToString(), SPECIAL_INFO = o.Chips.ToString() }).ToArray(), "limited offer");

        // GET: the lucky chip box on sale (none bought this month); POST (order_id): opening a bought box, unpaid.
        static Http.Answer LuckyChipBox(Request r)
        {
            if (r.Body.ContainsKey("order_id")) return Unpaid(r);
            var o = s_Offers.First(x => x.Type == 10);
            return Ok(new[] { new
            {
                MAXCOUNT = 3, PAYCOUNT = 0, ITEM_NO = o.Seq, CHIP1 = o.Chips, CHIP2 = o.Chips * 2, CHIP3 = o.Chips * 3,
                SPECIAL_PRICE = o.Price, DISCOUNT_PRICE = o.Price, TIMECHECK = 0,
            } }, "lucky chip box");
        }

        // Nothing bought, so no box waits to be opened.
        static Http.Answer NothingBought(Request r) => Ok(null, "nothing bought");

        static Http.Answer ExtraOfferList(Request r) => Ok(new object[0], "no extra offers");

        // The free box of a special day (not a purchase): its chips go to the account.
        static Http.Answer PaymentLoginBox(Request r)
        {
            Account a = r.User;
            long.TryParse(r["boxChip"], out long chips);
            a.Chips += chips;
            return Ok(new { AccountReal = a.Chips }, "free box " + chips + ", chips " + a.Chips);
        }
    }
}
