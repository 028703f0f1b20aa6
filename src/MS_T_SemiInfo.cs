/*
 * Decodes a 28-byte block of tournament settings in a fixed wire order that ReadContent follows
 * field by field. Most fields are single bytes, with 32-bit chip and time values between them.
 */
using UnityEngine;

public class MS_T_SemiInfo
{
	public byte				bSINo;
	public byte				bGameType;
	public byte				bMaxSeat;
	public byte				bLevelUpTime;
	public byte				bBreakTime;
	public byte				bLevelForBreakTime;
	public uint				dwNormalChips;
	public byte				bRebuyCount;
	public byte				bAddonCount;
	public uint				dwAddon;
	public uint				dwAddonChips;
	public byte				bMaxLevel;
	public byte				bAnteLevel;
	public uint				tRegistEndTime;
	public ushort			wTourDesLength;

    public int ReadContent(byte[] buff, int index)
    {
        bSINo = buff[index]; index++;
        bGameType = buff[index]; index++;
        bMaxSeat = buff[index]; index++;
        bLevelUpTime = buff[index]; index++;
        bBreakTime = buff[index]; index++;
        bLevelForBreakTime = buff[index]; index++;
        dwNormalChips = System.BitConverter.ToUInt32(buff, index); index += 4;
        bRebuyCount = buff[index]; index++;
        bAddonCount = buff[index]; index++;
        dwAddon = System.BitConverter.ToUInt32(buff, index); index += 4;
        dwAddonChips = System.BitConverter.ToUInt32(buff, index); index += 4;
        bMaxLevel = buff[index]; index++;
        bAnteLevel = buff[index]; index++;
        tRegistEndTime = System.BitConverter.ToUInt32(buff, index); index += 4;
        // The description length is only stored. No text is read here, so the returned offset
        // points right after these two bytes, and any bytes that follow are not consumed.
        wTourDesLength = System.BitConverter.ToUInt16(buff, index); index += 2;

        return index;
    }
}
