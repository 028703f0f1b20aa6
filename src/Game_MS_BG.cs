/// <summary>
/// Readers for board game state. Each ReadContents copies fixed-size fields from a buffer at a
/// start offset and returns the offset after them, so calls can be chained. MS_BG_GAME takes 144
/// bytes, MS_BG_GOLDEN_GAME 5 and MS_BG_GAME_PROCESS 108, whatever the counts inside say.
/// MS_BG_SELECT_CELL is a plain holder.
/// </summary>
public class MS_BG_SELECT_CELL
{
    public byte bBoardIdx;
    public byte bSelectIdx;

    public MS_BG_SELECT_CELL()
    {
    }
}
public class MS_BG_GAME
{
    public byte bBoardsCnt;
    public byte bBetPerCardIdx;
    public byte[] bJackpotBall = new byte[6];
    /// <summary>
    /// Each of the 4 boards has 25 cells, indexed 0 to 24.
    /// </summary>
    public byte[,] bBoard = new byte[FPDefineBG.BG_MAX_BOARDS_COUNT, FPDefineBG.BG_MAX_CELLS];
    public byte[] bNormalNumber = new byte[FPDefineBG.BG_MAX_NORMAL_NUMBER];
    public byte[] bBonusNumber = new byte[FPDefineBG.BG_MAX_BONUS_NUMBER];

    public MS_BG_GAME()
    {
    }

    /// <summary>
    /// Reads all 4 boards, 32 normal numbers and 4 bonus numbers even when bBoardsCnt is smaller,
    /// so the offset moves by 144.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bBoardsCnt = buff[index];
        index += 1;
        bBetPerCardIdx = buff[index];
        index += 1;

        for (int i = 0; i < bJackpotBall.Length; ++i)
        {
            bJackpotBall[i] = buff[index];
            index += 1;
        }

        // In board-major order, board b, cell c lies at 8 + b * 25 + c from the start, so board 1,
        // cell 12 is at 45.
        for (int i = 0; i < FPDefineBG.BG_MAX_BOARDS_COUNT; ++i)
        {
            for (int ii = 0; ii < FPDefineBG.BG_MAX_CELLS; ++ii)
            {
                bBoard[i, ii] = buff[index];
                index += 1;
            }
        }

        for (int i = 0; i < FPDefineBG.BG_MAX_NORMAL_NUMBER; ++i)
        {
            bNormalNumber[i] = buff[index];
            index += 1;
        }

        for (int i = 0; i < FPDefineBG.BG_MAX_BONUS_NUMBER; ++i)
        {
            bBonusNumber[i] = buff[index];
            index += 1;
        }
        return index;
    }
}
public class MS_BG_GOLDEN_GAME
{
    public byte bIsGoldenLiner;
    public byte[] bGoldenBall = new byte[FPDefineBG.BG_MAX_GOLDEN_NUMBER];

    public MS_BG_GOLDEN_GAME()
    {
    }

    public int ReadContents(byte[] buff, int index)
    {
        bIsGoldenLiner = buff[index];
        index += 1;

        // Writes the flag to the Unity console on every call.
        UnityEngine.Debug.Log("ReadContents bIsGoldenLiner " + bIsGoldenLiner);

        // Only a flag of 2 keeps the balls; otherwise bGoldenBall becomes null and its 4 bytes are
        // skipped. The offset still moves by 5 either way, and callers must check bGoldenBall for
        // null.
        if (bIsGoldenLiner != 2)
        {
            bGoldenBall = null;

            for (int i = 0; i < FPDefineBG.BG_MAX_GOLDEN_NUMBER; ++i)
            {
                index += 1;
            }
        }
        else
        {
            for (int i = 0; i < FPDefineBG.BG_MAX_GOLDEN_NUMBER; ++i)
            {
                bGoldenBall[i] = buff[index];
                index += 1;
            }
        }
        return index;
    }
}
public class MS_BG_GAME_PROCESS
{
    public byte bCurrentTime;
    public byte bBingoAllCnt;
    public byte bUsedBallCnt;
    public byte bBonusBallCnt;

    public byte[] bBingoCnt = new byte[FPDefineBG.BG_MAX_BOARDS_COUNT];
    public byte[,] bResultBoard = new byte[FPDefineBG.BG_MAX_BOARDS_COUNT, FPDefineBG.BG_MAX_CELLS];

    public MS_BG_GAME_PROCESS()
    {
    }

    /// <summary>
    /// Reads 108 bytes: four counters, 4 per-board counts, then 4 boards of 25 cells in the same
    /// board-major order as MS_BG_GAME.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bCurrentTime = buff[index];
        index += 1;

        bBingoAllCnt = buff[index];
        index += 1;

        bUsedBallCnt = buff[index];
        index += 1;
        bBonusBallCnt = buff[index];
        index += 1;

        for (int i = 0; i < FPDefineBG.BG_MAX_BOARDS_COUNT; ++i)
        {
            bBingoCnt[i] = buff[index];
            index += 1;
        }

        for (int i = 0; i < FPDefineBG.BG_MAX_BOARDS_COUNT; ++i)
        {
            for (int ii = 0; ii < FPDefineBG.BG_MAX_CELLS; ++ii)
            {
                bResultBoard[i, ii] = buff[index];
                index += 1;
            }
        }
        return index;
    }
}
