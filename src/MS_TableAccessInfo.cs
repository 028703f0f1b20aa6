/*
 * Reads server info, then table info, then a 25-byte password slot. Each step starts at the offset
 * the previous one returned, so the order must match the packet.
 */
using UnityEngine;

public class MS_TableAccessInfo 
{
	public MS_GSInfo		gsInfo                  = new MS_GSInfo();
	public MS_TableInfo_H	tableInfo				= new MS_TableInfo_H();
	public string			szTablePW				= string.Empty;

    public int ReadContents(byte[] buff, int index)
    {
        index = gsInfo.ReadContents(buff, index);
        index = tableInfo.ReadContents(buff, index);
        szTablePW       = HS_PK_HEADER.ReadASCIIArray(buff, index, 25); index += 25;

        return index;
    }
}
