/*
 * Parses a single code byte. Code names values 0 to 2, but the byte is stored raw and not checked
 * against them.
 */
using UnityEngine;
using System.Collections;

public class LMSC_NOTICE_MESSAGE : HS_PK_HEADER
{
    public enum Code
    {
        ER_GAMEBLOCK = 0,
        ER_SYSTEM_DOWN,
        ER_NEED_UPDATE,
    }

    public byte bMessageCode; //코드

    public LMSC_NOTICE_MESSAGE()
	{
	}
	public override int ReadContent(byte[] buff, int index)
	{
		this.bMessageCode = buff[index];index++;

        return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
