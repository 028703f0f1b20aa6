/*
 * Parses a blind notice for one seat: a seat byte, an 8-byte account, a variable-length blind
 * record read by HGS_HO_BLIND, then 8-byte top stakes.
 */
using System.Collections;
using System;


public class MPSC_HO_BLIND_INFO : HS_PK_HEADER
{
	public sbyte cSeat;         // 1byte                              
	public long  n64Account;      // 8byte                              
	public long  n64TopStakes;    // 8byte                              
	public HGS_HO_BLIND      rBlind       = new HGS_HO_BLIND();  // 타입별 가변크기. see ho_def.h
	
	public MPSC_HO_BLIND_INFO()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat      = (sbyte)buff[index];     index++;
		n64Account       = BitConverter.ToInt64(buff, index);     index += 8;
		// The record returns the index just past its own bytes. Top stakes are read from wherever
		// the record ended, not from a fixed offset, even though the field is declared before the
		// record.
		index           = rBlind.ReadContents( buff, index );
		n64TopStakes     = BitConverter.ToInt64(buff, index);     index += 8;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
