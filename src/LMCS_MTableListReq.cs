using UnityEngine;
using System.Collections;

public class LMCS_MTableListReq : HS_PK_HEADER
{
    public byte bSINo;
    
    public LMCS_MTableListReq()
	{
        HWord = 0x500A;
        LWord = 0xB003;
	}
    public override int ReadContent(byte[] buff, int index)
	{	
		return 0;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
        // The body is the single service number byte.
        buffer.Add(bSINo);
	}
}
