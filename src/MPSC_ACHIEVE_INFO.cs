/*
 * Parses an achievement share notice in a fixed layout: share type, jackpot and big-win amounts,
 * level and level-up bonus, G-level with its bonus and experience reward, then a 33-byte ASCII
 * share key. The sizes add up as 2+8+8+2+8+1+8+8+33 = 78 bytes. WriteContent sends nothing.
 */
using System;
using System.Collections;


// 쪽지 창에서 네이티브 공유 정보를 가져옴.
public class MPSC_ACHIEVE_INFO : HS_PK_HEADER
{	
	public ushort wShareType;
	public long n64JackPotBonusMoney;	// 잭팟 빅윈
	public long n64BigWin;
	public ushort wLevel;	// 레벨(TM기준)	
	public long n64LevelupBonus;	// 레벨업 보너스
	public byte bGLevel; // 그렙레벨	
	public long n64GLevelupBonus; // 그렙레벨업 보너스
	public long n64GLevelUpExpReward; // 그렙경점보상
	
	public string szShareKey;
	
	public MPSC_ACHIEVE_INFO()
	{
		
	}
	
	public override int ReadContent( byte[] buff, int index )
	{
		// Logs a warning on every parse, before any field is read.
		Debug.LogWarning("MPSC_ACHIEVE_INFO - 1");
		wShareType = BitConverter.ToUInt16(buff, index);     index += 2;
		n64JackPotBonusMoney = BitConverter.ToInt64(buff, index);	index += 8; // 잭팟 보너스 머니
		n64BigWin = BitConverter.ToInt64(buff, index); index += 8;	// WIN or LEVEL UP
		
		wLevel = BitConverter.ToUInt16(buff, index);				index += 2;
		n64LevelupBonus = BitConverter.ToInt64(buff, index);		index += 8;
		
		// bGLevel is one byte, so the two 8-byte values after it start at body offsets 29 and 37.
		bGLevel = buff[index]; index += 1;
		n64GLevelupBonus = BitConverter.ToInt64(buff, index); index += 8;
		n64GLevelUpExpReward = BitConverter.ToInt64(buff, index); index += 8;
		
		szShareKey = ReadASCIIArray(buff, index, 33);
		index += 33;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		
	}
}
