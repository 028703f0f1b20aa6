/*
 * Parses table options in a fixed 27-byte layout. The fields are max players, game type and option
 * type bytes, small and big blinds, a recommended limit, select and lock time bytes, then the max
 * and min entry limits. Nothing is written.
 */
using System;
using System.Collections;


public class MPSC_HO_TABLE_OPTION : HS_PK_HEADER
{
	public byte bMaxPlayer;
	public byte bGameType;
	public byte bOptionType;
	public long n64SBlind;
	public long n64BBlind;
	public ushort wForPlayRecommandLimit;
	public byte bSelectTime;
	public byte bLockTime;
	
	public ushort wForPlayMaxLimit;		// TM 입장제한 MAX
	public ushort wForPlayMinLimit;		// TM 입장제한 MIN
	
	public MPSC_HO_TABLE_OPTION()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		bMaxPlayer      = buff[index];
		index++;
		bGameType       = buff[index];
		index++;
		bOptionType     = buff[index];
		index++;
		
		n64SBlind      = BitConverter.ToInt64(buff, index); 
		index += 8;
		n64BBlind      = BitConverter.ToInt64(buff, index);    
		index += 8;
		wForPlayRecommandLimit     = BitConverter.ToUInt16(buff, index);     
		index += 2;
		
		// The two time bytes sit at offsets 21 and 22, between the recommended limit (19–20) and
		// the entry limits, so the max limit starts at 23 and the min at 25.
		bSelectTime     = buff[index];
		index++;
		bLockTime       = buff[index];
		index++;
		
		wForPlayMaxLimit      = BitConverter.ToUInt16(buff, index);     
		index += 2;
		wForPlayMinLimit      = BitConverter.ToUInt16(buff, index);     
		index += 2;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
