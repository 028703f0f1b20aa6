/*
 * Carries a request for a seat's choice: the seat, an 8-byte account, a variable-length select
 * record, then the 4-byte table action ID. Reading and writing use the same field order, and
 * HGS_HO_SELECT handles its own bytes in both directions.
 */
using System.Collections;
using System;
using System.Text;


public class MPSC_HO_SELECT_REQ : HS_PK_HEADER
{
	public sbyte cSeat;     // 1byte                              
	public long n64Account;    // 8byte                              
	public HGS_HO_SELECT rSelect  = new HGS_HO_SELECT();  // 타입별 가변크기. see ho_def.h
	
	///<summary>
	///TM이 생성한 값으로 클라이언트는 반드시 ResponseOptionInformation(MPCS_HO_SELECT_RES)패킷
	///에 응답 해야 한다.
	///</summary>
	public uint dwTableActionID;
	
	public MPSC_HO_SELECT_REQ()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat         = (sbyte)buff[index];     index++;
		n64Account          = BitConverter.ToInt64(buff, index);     index += 8;
		// The select record's size varies, so the action ID has no fixed offset and can only be
		// read once the record returns its end index.
		index              = rSelect.ReadContents( buff, index );
		dwTableActionID     = BitConverter.ToUInt32(buff, index);     index += 4;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		buffer.Add(cSeat);
		buffer.AddRange(BitConverter.GetBytes (n64Account));		
		rSelect.WriteContents(buffer);
		buffer.AddRange(BitConverter.GetBytes (dwTableActionID));
	}
}
