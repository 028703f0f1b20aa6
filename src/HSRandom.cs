/**
 *	@file		hsRandom.cs
 * 	@date		2012.8.10
 */

using System;

/// <summary>
/// Two-stage generator: GenerateSimple seeds a 250-word table, and Generate32 then XORs table
/// entries 103 apart.
/// </summary>
public class HSRandom
{
    
     protected  const int TABLE_SIZE = 250;
     protected  uint m_dwState;
     protected  int m_nIdx1;
     protected  int m_nIdx2;
     protected  uint[] m_dwTable = new uint[TABLE_SIZE];


	//함수처리
 public HSRandom (){}
 
 /**
 * 	@brief		LFSR와 FIBONACI를 결합한 프로세서
 * 	
 *	@param		seed - 시드키
 * 	@retval		
 * 	@warnings	
 */
public void InitRandom( uint seed)
{	
	uint dwRot = 0xFFFFFFFF; 
	uint dwVar = 0x80000000;
 
	m_dwState = seed;
	m_nIdx1   = 0;
	// Starting 103 apart, the two indices stay 103 apart modulo 250 forever.
	m_nIdx2   = 103;
 
	for( int nTmp = TABLE_SIZE-1; nTmp >= 0; nTmp -- )
	{
		m_dwTable[nTmp] = GenerateSimple();
	}
 
	// Runs 32 times, on entries 3, 10, ..., 220. Entry k of these gets bit 31-k set and every
	// higher bit cleared, so the 32 words have distinct top bits.
	for( int nTmp = 3; dwVar != 0; dwRot >>= 1, dwVar >>= 1, nTmp += 7 )
	{
		m_dwTable[nTmp] &= dwRot;
		m_dwTable[nTmp] |= dwVar;
	}
}
 
 
/**
* 	@brief		LSFS 비트변환용 함수
* 	
* 	@param		
* 	@retval		
* 	@warnings	
*/
public uint GenerateSimple()
{
    uint state = m_dwState;
    uint dwTmp;
 
	//32-bit feedback XOR of bits 
	for( uint dwIdx = 0; dwIdx < 32; dwIdx ++ )
	{	    
		dwTmp = (state ^ (state >> 1) ^ (state >> 2) ^ (state >> 3) 
                     ^ (state >> 5) ^ (state >> 7)) & 1;
		// Each pass rotates right one bit and replaces bit 0 with the feedback bit; 32 passes per
		// call.
		state = ((state >> 1 )| (state << 31)) & ~0x00000001u | dwTmp;
	}
 
	m_dwState = state;
 
	return m_dwState;
}
 
 
/**
* 	@brief		Generator of fibonacci series
* 	
* 	@param		
* 	@retval		xor value
* 	@warnings	
*/
public uint Generate32()
{
	uint uRet_xor;

	// xor v[i], v[i-103];
	uRet_xor = (m_dwTable[m_nIdx1] ^= m_dwTable[m_nIdx2]);
 
	// if index is out of range 
	if( ++m_nIdx1 == TABLE_SIZE )		m_nIdx1 = 0;
	if( ++m_nIdx2 == TABLE_SIZE )		m_nIdx2 = 0;

	return uRet_xor;
}
 
/**
* 	@brief		패킷 난수화 Fill the given memory with pseudo-random values
* 	
* 	@param		memory:시작, length:(uint32_t  _Len = dwLenPad;)
* 	@retval		
* 	@warnings	
*/
public void MountGabige(uint lenpad, ref byte[] pMemory,  int start_idx)
{
	uint dwValue;
	// Example: lenpad 7 uses one full word, then the low 3 bytes of a second value.
	uint dwTails = lenpad & 3;
	uint idx;
	int s_idx = start_idx;
        
    idx = lenpad / 4;
	while( idx > 0 )
	{
		System.Buffer.BlockCopy(System.BitConverter.GetBytes(this.Generate32()),0, (System.Array)pMemory, s_idx, 4);
		idx = idx - 1;
		s_idx += 4;
	}

	// The tail consumes a whole Generate32 value, so the sender and checker draw the same
	// ceil(lenpad/4) values.
	if( 0 < dwTails )	// = lenpad %4. Proceed the processing for the left.
	{
	    dwValue = Generate32();
	    idx = 0;
	    while( idx < dwTails)
	    {
	        // Tail bytes are taken low byte first, whatever the host order.
	        pMemory[s_idx] = (byte)(((dwValue & (0xff << (int)(idx*8))) ) >> (int)(idx*8));
	        idx++;
	        s_idx++;
	    }
	}
}
 
 
 
/**
* 	@brief		위변조 확인 Check values made by using Generate32 function
* 	
* 	@param		memory, length(아래)
* 	@retval		인자값과 일치하면 true, 불일치 false
* 	@warnings	
*/
public bool CheckGabige( uint lenpad  , byte[] pMemory, int start_idx)
{
	uint dwValue;
	uint dwTails = lenpad & 3;
	uint idx;
	int s_idx = start_idx;

    idx = lenpad / 4;
	while( idx > 0 )
	{
		if( System.BitConverter.ToUInt32(pMemory, s_idx) != this.Generate32() ) return false;
		idx--;
		s_idx += 4;
	}

	if( 0 < dwTails )	// 위변조
	{
		dwValue = Generate32();
		idx = 0;
		while( idx < dwTails)
	    {
	        if( pMemory[s_idx] != (byte)(((dwValue & (0xff << (int)(idx*8))) ) >> (int)(idx*8)) ) return false;
	        idx++;
	        s_idx++;
	    }
	}

    return true;
}




}
