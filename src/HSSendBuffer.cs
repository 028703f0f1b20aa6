/**
 *	@file		hsSendBuffer.cs
 * 	@date		2012.8.10
 */

using System;
using System.Collections;

/// <summary>
/// Builds an outgoing packet: 12 header bytes, a random pad of 1 to 11 bytes, then the payload. The
/// header holds a masked length word, a check word and a folded MD5 digest, in the layout
/// HSRecvBuffer reads.
/// </summary>
public class HSSendBuffer
 {
	// 패킷보안
     private  uint HSD_POS_DIGEST = 8;
     private  uint HSD_MIN_LEN_HEADER = 12;
     /// <summary>
     /// ScramblePacket returns false above this total size, though lpPacket is already filled by
     /// then.
     /// </summary>
     private  uint HSD_RPK_MAX_SIZE =  4400;
	 private FSM  fsm = new FSM();
     private HSRandom random = new HSRandom();

	 public ArrayList lpPacket= new ArrayList();
	 
 public HSSendBuffer(){}

 
 
 /**
 * 	@brief		초기화 함수
 * 	
 *	@param		
 * 	@retval		
 * 	@warnings	
 */
public void InitBuf()
{
	// Same seeds as HSRecvBuffer.InitBuf, so both sides start from matching FSM and generator
	// state.
	uint[] dwSeed = { 0x11111111, 0x22222222, 0x33333333, 0x44444444 };
	uint[] dwTransponse = { 5001, 17053, 351, 65383 };
	fsm.InitHSFsm( dwSeed , dwTransponse );
	random.InitRandom( 0xb430e31a );

}

public void SetState( uint dwState1, uint dwState2, uint dwState3, uint dwState4 )	{
	fsm.SetState( dwState1 ,dwState2 , dwState3 );
	random.InitRandom( dwState4 );
}

 
 
/**
* 	@brief		패킷 난수화 추가
* 	
* 	@param		pMemory - 패킷 데이터, dwSize - 패킷 사이즈 uint dwIdx;
* 	@retval		암호화에 성공할 경우 true
* 	@warnings	
*/
public bool ScramblePacket( byte[] pMemory, uint dwSize)
{
	uint dwState = 0;
	uint dwRPad = 0;
	uint dwSizeHeader;
	uint dwSizePacket;
	uint dwMyDigest = 0;

    lpPacket.Clear();

	//< pad between 1 and 11
	dwRPad = 1 + fsm.GetUpdateState( fsm.HSFsm_2 ) % 11;	
	
	dwSizeHeader = HSD_MIN_LEN_HEADER + dwRPad;

	dwSizePacket = dwSizeHeader + dwSize;

    // Bytes 8..11 stay zero until the digest is written, matching the receiver, which zeroes them
    // before hashing.
    for (int i = 0; i < dwSizeHeader; i++)
    {
        lpPacket.Add((byte)0x00);
    }
    lpPacket.AddRange(pMemory);

    byte[] tempBytes = (byte[])lpPacket.ToArray(typeof(byte));

	// Fills the pad at offset 12, where the receiver checks it with CheckGabige.
	random.MountGabige(dwRPad, ref tempBytes, (int)(HSD_MIN_LEN_HEADER));
		
	
	// The receiver XORs with its HSFsm_0 value, inverts, and masks, which yields dwSizePacket
	// again.
	dwState = ~( dwSizePacket ^ fsm.GetUpdateState( fsm.HSFsm_0 ) ) & 0x7fffffff;
	System.Buffer.BlockCopy(System.BitConverter.GetBytes(dwState), 0, (System.Array)tempBytes, (int)(0), 4);
	// The receiver accepts the packet only if this word XORed with the length word equals its
	// HSFsm_1 state.
	dwState = fsm.UpdateUintState( fsm.HSFsm_1, dwState );
	System.Buffer.BlockCopy(System.BitConverter.GetBytes(dwState), 0, (System.Array)tempBytes, (int)(4), 4);

	dwMyDigest = GetMemoryDigest( tempBytes, dwSizePacket, 0);
	System.Buffer.BlockCopy(System.BitConverter.GetBytes(dwMyDigest), 0, (System.Array)tempBytes, (int)(HSD_POS_DIGEST), 4);
	
	// Same two HSFsm_3 updates, in the same order, as HSRecvBuffer.AnalysisPacket.
	fsm.UpdateState( fsm.HSFsm_3, (dwSizeHeader - HSD_POS_DIGEST), tempBytes, (int)(HSD_POS_DIGEST) );
	fsm.UpdateState( fsm.HSFsm_3, dwSize, tempBytes, (int)dwSizeHeader );
	
    lpPacket.Clear();
    lpPacket.AddRange((byte[])(tempBytes));


    //total packet length
	if(dwSizePacket > HSD_RPK_MAX_SIZE) return false;

	return true;
}



public uint GetMemoryDigest(byte[] pPacket,uint dwTotal, int start_idx)
{
    HSMd5 md5 = new HSMd5();

	
    md5.MD5Init();
    md5.MD5Update(ref pPacket, dwTotal, start_idx);

	return md5.MD5Final();
}




}
