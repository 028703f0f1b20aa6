/*
 * Decodes the table entry message as 29 bytes: table number, account, the two blind amounts and,
 * last, the seat byte. Each multi-byte value is read in the host byte order that BitConverter
 * uses.
 */
using UnityEngine;
using System.Collections;
using System;
//테이블 정보
public class MPSC_SL_TABLE_INFO : HS_PK_HEADER
{
    public uint dwTableNo;
    public long n64DBAccount;
    public long n64SmallBlind;
    public long n64BigBlind;
    public sbyte cSeat;
    public MPSC_SL_TABLE_INFO() { }

    public override int ReadContent(byte[] buff, int index)
    {
        dwTableNo = BitConverter.ToUInt32(buff, index); index += 4;
        n64DBAccount = BitConverter.ToInt64(buff, index); index += 8;
        n64SmallBlind = BitConverter.ToInt64(buff, index); index += 8;
        n64BigBlind = BitConverter.ToInt64(buff, index); index += 8;
        cSeat = (sbyte)buff[index]; index += 1;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
};
