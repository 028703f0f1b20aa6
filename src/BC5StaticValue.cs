/*
 * Static lookup tables for a table with five bet areas and twelve seats. They hold chip values and
 * bet caps per tier, seat and button screen positions, emoticon sprite names, bet-area extents,
 * gift catalogue data and an ascending level threshold table. BC5StaticValue is a struct with only
 * static fields, so it is never constructed, and every reader shares the same arrays. None of the
 * fields are readonly, so writing into an element changes it for all later readers. The four gift
 * arrays are parallel and are all indexed by the same gift index (0–43). The 12-entry seat tables
 * are all indexed by the same seat position (0–11).
 */
using UnityEngine;

public struct BC5StaticValue
{
    /// <summary>
    /// Four tiers, each a row of five chip values. Each row is the row above multiplied by 10: row
    /// 0 runs from 100 to 10000 and row 3 from 100000 to 10000000.
    /// </summary>
    public static long[,] bettingLimit = new long[,]       {{100, 500, 1000, 5000, 10000},
                                                            {1000, 5000, 10000, 50000, 100000},
                                                            {10000, 50000, 100000, 500000, 1000000},
                                                            {100000, 500000, 1000000, 5000000, 10000000}};
    /// <summary>
    /// One cap per bettingLimit row, in the same order, each twice that row's largest chip: 2 ×
    /// 10000 = 20000 for row 0 and 2 × 10000000 = 20000000 for row 3.
    /// </summary>
    public static long[] MaxBetType = new long[]       {20000, 200000, 2000000, 20000000};
    /// <summary>
    /// Seat anchor positions indexed by seat (0–11). Entries 0–5 sit on the left (negative x), and
    /// entries 6–11 repeat them mirrored to positive x, so seat 6 is seat 0 with x flipped from
    /// -165 to 165.
    /// </summary>
    public static Vector3[] playerPos = new Vector3[12]   {new Vector3(-165, 284 ,0),     new Vector3(-306, 271, 0),      new Vector3(-433, 223 ,0),      new Vector3(-537, 116, 0),      new Vector3(-570, -17, 0), 
                                                       new Vector3(-544, -146,0),     new Vector3(  165,  284 ,0),    new Vector3(306 , 271, 0),      new Vector3(433 , 223, 0),      new Vector3(537, 116 , 0),      new Vector3(570, -17, 0 ),
                                                       new Vector3(544, -146, 0) };
    /// <summary>
    /// Sixteen sprite names; the declared size 16 makes the compiler reject any other number of
    /// initializers.
    /// </summary>
    public static string[] emoticonNames = new string[16] { "emoticon_angry", "emoticon_cry", "emoticon_goodbye", "emoticon_goodluck", "emoticon_happy", "emoticon_hi", "emoticon_hurryup", "emoticon_hush", 
                                                  "emoticon_nicehands", "emoticon_ohgod", "emoticon_sleeping", "emoticon_sorry", "emoticon_tongue", "emoticon_welcome", "emoticon_what", "emoticon_wow" };

    /// <summary>
    /// Paired X and Y extents for each of the five bet areas. Player and banker share 67 by 100,
    /// the two pair areas share 70 by 65, and the tie area is wider and flatter at 160 by 40.
    /// </summary>
    public static float playerBetRegionRangeX = 67;
    public static float playerBetRegionRangeY = 100;
    public static float bankerBetRegionRangeX = 67;
    public static float bankerBetRegionRangeY = 100;
    public static float tieBetRegionRangeX = 160;
    public static float tieBetRegionRangeY = 40;
    public static float playerPairBetRegionRangeX = 70;
    public static float playerPairBetRegionRangeY = 65;
    public static float bankerPairBetRegionRangeX = 70;
    public static float bankerPairBetRegionRangeY = 65;

    /// <summary>
    /// Five identical rows of five x positions, spaced 101 apart and centred on 0, so the middle
    /// chip sits at x = 0.
    /// </summary>
    public static float[,] chipButtonPosX = {{-202,-101,0,101,202},{-202,-101,0,101,202},{-202,-101,0,101,202},{-202,-101,0,101,202},{-202,-101,0,101,202}};


    /// <summary>
    /// Gift list anchors per seat, in the same 0–11 order and with the same left/right mirroring as
    /// playerPos. The y values match playerPos, but each x is moved toward the centre of the table.
    /// </summary>
    public static Vector3[] playerGiftListPos = new Vector3[12] {new Vector3(-90, 284 ,0),       new Vector3(-231, 271, 0),      new Vector3(-258 , 223, 0),     new Vector3(-462, 116, 0),      new Vector3(-495, -17, 0), 
                                                       new Vector3(-469, -146,0),     new Vector3(  90,  284 ,0),     new Vector3(231 , 271, 0),      new Vector3(258 , 223, 0),      new Vector3(462, 116 , 0),      new Vector3(495, -17, 0 ),
                                                       new Vector3(469, -146, 0) };
    /// <summary>
    /// Gift base names "1" to "44"; BCGiftListItem.SetGift appends "_1" to form the sprite name, so
    /// entry 0 yields "1_1".
    /// </summary>
    public static string[] playerGiftListSpriteName = new string[44] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15",
                                                                       "16", "17", "18", "19", "20", "21", "22", "23", "24", "25", "26", "27", "28", 
                                                                       "29", "30", "31", "32", "33", "34", "35", "36", "37", "38", "39", "40", "41", "42", "43", "44" };
    /// <summary>
    /// Frame count per gift, one entry per gift index.
    /// </summary>
    public static int[] playerGiftListFrames = new int[44] { 6, 2, 9,12,11,10,3,4,7,4,4,1,12,8,7,3,4,1,1,1,6,7,6,6,6,7,8,5,7,6,8,5,6,6,7,4,6,6,4,8,5,8,7,  8};
    /// <summary>
    /// Minimum level per gift, copied into levelLimit by BCGiftListItem.SetGift. Gifts 0 and 1 need
    /// level 1, and from gift 6 onward the limit is the index minus 2, so gift 43 needs level 41.
    /// </summary>
    public static int[] playerGiftListLevelLimit = new int[44] { 1, 1, 2, 2, 3, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41 };
    /// <summary>
    /// Gift price per index, assigned to BCGiftListItem.price by SetGift. Prices mostly come in
    /// equal pairs: gifts 0 and 1 both cost 10, and gifts 42 and 43 both cost 1000.
    /// </summary>
    public static long[] playerGiftListPrice = new long[44] { 10, 10, 20, 20, 40, 40, 60, 60, 80, 80, 100, 100, 120, 120, 140, 140, 160, 160, 180, 180, 100, 100, 150, 150, 300, 300,
                                                                350, 350, 400, 400, 450, 450, 500, 500, 600, 600, 700, 700, 800, 800, 900, 900, 1000, 1000 };
    public static int playerGiftRepeatNumber = 5;

    /// <summary>
    /// Three button positions per seat, indexed [seat, slot]. BCPlayerButtonList.ShowButtons puts
    /// profile in slot 0, add-friend in slot 1 and gift in slot 2. Left seats step x by +92 and
    /// right seats by -92, so each row grows toward the table centre; seat 0 runs -165, -73, 19.
    /// </summary>
    public static Vector3[,] PlayerButtonListPos = { {new Vector3(-165,186,0), new Vector3(-73,186,0), new Vector3(19,186,0)},
													 {new Vector3(-306, 173, 0), new Vector3(-214,173,0), new Vector3(-122, 173,0)},
													 {new Vector3(-433, 124,0), new Vector3(-341,124,0), new Vector3(-249,124,0)},
													 {new Vector3(-445, 116,0), new Vector3(-353,116,0), new Vector3(-261, 116,0)},
													 {new Vector3(-478, -17,0), new Vector3(-386,-17,0), new Vector3(-294,-17,0)},
													 {new Vector3(-452, -146,0),  new Vector3(-360,-146,0), new Vector3(-268,-146,0)},
													 {new Vector3(165,186,0), new Vector3(73,186,0), new Vector3(-19,186,0)},
													 {new Vector3(306, 173, 0), new Vector3(214,173,0), new Vector3(122, 173,0)},
													 {new Vector3(433, 124,0), new Vector3(341,124,0), new Vector3(249,124,0)},
													 {new Vector3(445, 116,0), new Vector3(353,116,0), new Vector3(261, 116,0)},
													 {new Vector3(478, -17,0), new Vector3(386,-17,0), new Vector3(294,-17,0)},
													 {new Vector3(452, -146,0),  new Vector3(360,-146,0), new Vector3(268,-146,0)} };
   /// <summary>
   /// One hundred ascending cumulative thresholds, starting at 0 for index 0, with gaps that widen
   /// as the index grows (1000, 2000, 4000, 8000 between the first entries). The type is long
   /// because every entry from index 44 (2181870000) onward exceeds int.MaxValue, 2147483647.
   /// </summary>
   public static long[] uFp_Level = new long[100]{ 0
                                                    , 1000
                                                    , 3000
                                                    , 7000
                                                    , 15000
                                                    , 30000
                                                    , 60000
                                                    , 120000
                                                    , 220000
                                                    , 370000
                                                    , 570000
                                                    , 870000
                                                    , 1270000
                                                    , 1770000
                                                    , 2370000
                                                    , 3070000
                                                    , 3870000
                                                    , 4770000
                                                    , 5770000
                                                    , 6870000
                                                    , 8070000
                                                    , 10270000
                                                    , 13470000
                                                    , 17670000
                                                    , 22870000
                                                    , 29070000
                                                    , 36270000
                                                    , 44470000
                                                    , 53670000
                                                    , 63870000
                                                    , 75070000
                                                    , 96270000
                                                    , 127470000
                                                    , 168670000
                                                    , 219870000
                                                    , 281070000
                                                    , 352270000
                                                    , 433470000
                                                    , 524670000
                                                    , 625870000
                                                    , 737070000
                                                    , 948270000
                                                    , 1259470000
                                                    , 1670670000
                                                    , 2181870000
                                                    , 2793070000
                                                    , 3504270000
                                                    , 4315470000
                                                    , 5226670000
                                                    , 6237870000
                                                    , 7349070000
                                                    , 8660270000
                                                    , 10171470000
                                                    , 11882670000
                                                    , 13793870000
                                                    , 15905070000
                                                    , 18216270000
                                                    , 20727470000
                                                    , 23438670000
                                                    , 26349870000
                                                    , 29461070000
                                                    , 32872270000
                                                    , 36583470000
                                                    , 40594670000
                                                    , 44905870000
                                                    , 49517070000
                                                    , 54428270000
                                                    , 59639470000
                                                    , 65150670000
                                                    , 70961870000
                                                    , 77073070000
                                                    , 83584270000
                                                    , 90495470000
                                                    , 97806670000
                                                    , 105517870000
                                                    , 113629070000
                                                    , 122140270000
                                                    , 131051470000
                                                    , 140362670000
                                                    , 150073870000
                                                    , 160185070000
                                                    , 170796270000
                                                    , 181907470000
                                                    , 193518670000
                                                    , 205629870000
                                                    , 218241070000
                                                    , 231352270000
                                                    , 244963470000
                                                    , 259074670000
                                                    , 273685870000
                                                    , 288797070000
                                                    , 304908270000
                                                    , 322019470000
                                                    , 340130670000
                                                    , 359241870000
                                                    , 379353070000
                                                    , 400464270000
                                                    , 422575470000
                                                    , 445686670000
                                                    , 469797870000
};
}
