/**
 *	@file		hsRecvBuffer.cs
 * 	@brief		encode buffer for Game Server
 * 	@date		2012.8.10
 */

using System;
using System.Collections;


/// <summary>
/// Must be initialised with the same seeds and states as the peer's HSSendBuffer, since both sides
/// advance their state once per packet.
/// </summary>
public class HSRecvBuffer
{
	//암호화 PORT
     protected  const int HSD_POS_DIGEST = 8;
     protected  const uint HSD_MIN_LEN_HEADER = 12;

	// 변수선언	
     private FSM fsm = new FSM();
     private HSRandom random = new HSRandom();
 	
     private ArrayList recvBytes = new ArrayList();
     public ArrayList recvPacketData = new ArrayList();
     public uint recvPacketSize;

 public HSRecvBuffer(){}
 
 //상태코드 초기화추가
public void InitBuf()
{
	uint[] dwSeed = { 0x11111111, 0x22222222, 0x33333333, 0x44444444 };
	uint[] dwTransponse = { 5001, 17053, 351, 65383 };
	fsm.InitHSFsm( dwSeed, dwTransponse );

    uint initSeed = 0xb430e31a;

	random.InitRandom(initSeed);
}	
 
 
public void SetState( uint dwState1, uint dwState2, uint dwState3, uint dwState4 )
{
	fsm.SetState( dwState1, dwState2, dwState3 );
	random.InitRandom( dwState4 );
}
	
 
/**
* 	@brief		recv()시의 null이 아닐 시 recv_bytes.array()에 붙여 넣기
* 	
* 	@param		lpRecvBuffer - recv()
* 	@retval		
* 	@warnings	
*/
public void AddRecvData(byte[] lpRecvBuffer)
{
    recvBytes.AddRange(lpRecvBuffer);
}
 
 
/**
* 	@brief		수신 데이터 비우기
* 	
* 	@param		
* 	@retval		
* 	@warnings	
*/
public void ClearRecvData()
{
    recvBytes.Clear();
}
 
 /**
 * 	@brief		hsSocket에서 바이트 배열들을 넘겨 받아 recv_bytes에 복사
 * 	@details	convertWaitPacket 함수로 Read 대기 중에 있는 패킷 확인
 * 	
 *	@param		
 * 	@retval		처리된 패킷의 길이, 완성된 패킷이 없으면 0
 * 	@warnings	
 */
 public int EndReadWaiting()
{
	uint len_packet = 0; uint len_message = 0;
	byte[] data;
 
    // Left at 0 unless a full packet is accepted.
    recvPacketSize = 0;	

	// 최소 헤더 길이 이상
	if ( HSD_MIN_LEN_HEADER <= recvBytes.Count)
	{
		// ToArray gives a new array, so the in-place edits below leave recvBytes untouched.
		data = (byte[])recvBytes.ToArray(typeof (byte));
		
		len_packet = System.BitConverter.ToUInt32(data,0); //4바이트
		len_message = System.BitConverter.ToUInt32(data, 4);
        
		len_message ^= len_packet;
 
		// The word at offset 4, XORed with the word at 0, must match state 1; otherwise the header
		// is not accepted yet.
		if( len_message != fsm.GetState ( fsm.HSFsm_1 ) ) return 0;
 
		len_packet ^= fsm.GetState( fsm.HSFsm_0 );
		len_packet = ~len_packet;

		// The sender cleared bit 31 before storing, so only the low 31 bits round-trip.
		len_packet &= 0x7FFFFFFF;
 
		// Incomplete packet: the bytes stay queued until more data arrives.
		if( (uint)recvBytes.Count < len_packet ) 
		{
			return 0;
		}
		// 패킷 변환
		fsm.UpdateState( fsm.HSFsm_0 );
		fsm.UpdateState( fsm.HSFsm_1 );

		if( AnalysisPacket( data, len_packet ) == false ) 
		{		
			return 0;
		}

		// passing buffer
		recvBytes.RemoveRange(0, (int)len_packet);
 
		return (int)len_packet;
	}
 
	return 0;
}
 
/**
* 	@brief		수신된 버퍼 Analy
* 	
* 	@param		패킷자체, 패킷 총길이  uint32 len_packet, 
* 	@retval		
* 	@warnings	
*/
public bool AnalysisPacket(byte[] data, uint len_message)
{
    uint head_rpad = 0;
    uint head_len = 0;

    // Same 1..11 pad formula as the sender. Example: 5 gives a 17-byte header.
    head_rpad = 1 + fsm.GetUpdateState(fsm.HSFsm_2) % 11;
    head_len = head_rpad + HSD_MIN_LEN_HEADER;

    if (len_message < head_len || (uint)data.Length < len_message) return false;

    recvPacketSize = len_message - (head_len);

    // The same two ranges and order the sender passes to HSFsm_3, run here before the pad and
    // digest checks.
    fsm.UpdateState(fsm.HSFsm_3, (head_len - HSD_POS_DIGEST), data, (int)HSD_POS_DIGEST);
    fsm.UpdateState(fsm.HSFsm_3, recvPacketSize, data, (int)head_len);

    // The pad starts at offset 12, just after the digest field, where MountGabige wrote it.
    if (random.CheckGabige(head_rpad, data, (int)HSD_POS_DIGEST + 4) == false) return false;
    
    // check memory digest
    if (CheckMemoryDigest(data, len_message) == false) return false;

    recvPacketData.Clear();
	
    recvPacketData.AddRange(data);
    recvPacketData.RemoveRange(0, (int)head_len);

    return true;
}
 
 
/**
* 	@brief		패킷 CheckMDG연산 변조 유도 Check MD5 digest of the memory
* 	@details	메세지 변조를 조사하는 함수
* 	@param		이 패킷에 타운 비교 주어진 메모리 블록, 
				비교 되는 메모리 블록의 크기 BUFFERSIZE만 res에 생성 상수 
* 	@retval		위변조 여부
* 	@warnings	
*/
public bool CheckMemoryDigest( byte[] pBuffer, uint data_len)
{
	uint digest;
 
	digest = System.BitConverter.ToUInt32(pBuffer, (int)HSD_POS_DIGEST );
		
	// Do Md5 for null bytes
	System.Buffer.BlockCopy(System.BitConverter.GetBytes(0), 0,(System.Array)pBuffer, (int)HSD_POS_DIGEST, 4);
	
	// 수신변조
	HSMd5 md5 =  new HSMd5();
	md5.MD5Init();
	md5.MD5Update(ref pBuffer, data_len, 0);
    if (digest != md5.MD5Final() ) 
		return false;
	
	return true;
}
 

}
