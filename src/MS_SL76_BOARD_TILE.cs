/*
 * Reads sixteen tile bytes and then sixteen value bytes, 32 bytes in all, into two parallel arrays
 * indexed the same way.
 */
using UnityEngine;

public class MS_SL76_BOARD_TILE
{
	public byte[] 		bBoardTile = new byte[FPDefineSL76.SL76_NUM_OF_BOARD_TILE];
	public byte[] 		bTileValue = new byte[FPDefineSL76.SL76_NUM_OF_BOARD_TILE];
	
	public MS_SL76_BOARD_TILE() {}

	public int ReadContents( byte[] buff, int index )
	{		
		int i = 0;

		for(i = 0 ; i < bBoardTile.Length ; ++i)
		{
			bBoardTile[i] = buff[index];
			index++;
		}

		for(i = 0 ; i < bTileValue.Length ; ++i)
		{
			bTileValue[i] = buff[index];
			index++;
		}
		
		return index;
	}
}
