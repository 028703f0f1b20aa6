/*
 * Incoming 1-byte message: the single alert byte is read and the index is advanced by one.
 */
using System.Collections;

public class MPSC_SL66_BOSS_ALERT : HS_PK_HEADER
{
	public byte bBossAlert;
	
	public MPSC_SL66_BOSS_ALERT()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		bBossAlert = buff[index];
		index++;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
