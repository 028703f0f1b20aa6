/*
 * Parses one MS_SOCIALBOARD2 record into a new socialBoard, replacing any earlier one; the record
 * decides how many bytes it takes.
 */
using System.Collections;


public class MPSC_SOCIAL_USER_ENTER : HS_PK_HEADER
{
	public MS_SOCIALBOARD2 socialBoard;
	
	public MPSC_SOCIAL_USER_ENTER()
	{
	}
	
	public override int ReadContent( byte[] buff, int index )
	{
		socialBoard = new MS_SOCIALBOARD2();
		index = socialBoard.ReadContents(buff, index);
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		
	}
}
