/*
 * Keeps four independent 32-bit state slots that yield a stream of words for XORing onto data,
 * seeded by InitHSFsm or SetState. Each advance sets a slot to (~state + adder) * multiplier,
 * wrapping modulo 2^32, then XORs its upper 16 bits into its lower 16. The stream never depends on
 * the data, so passing output back through an identically seeded slot restores the input.
 */
using System;

public class FSM
{
	public int HSFsm_0 = 0;
	public int HSFsm_1 = 1;
	public int HSFsm_2 = 2;
	public int HSFsm_3 = 3;

	protected uint[]	m_dwState = new uint[4];
	protected uint[]	m_dwAdder = new uint[4];
	protected uint[]	m_dwMultiplier = new uint[4];

	/// <summary>
	/// Both arrays need at least four entries; each slot starts as adder XOR multiplier.
	/// </summary>
	public void InitHSFsm(uint[] new_adder, uint[] new_multiplier)
	{
		for( int nIndex = 0; nIndex < 4; nIndex ++ )
		{
			m_dwState[nIndex] = new_adder[nIndex] ^ new_multiplier[nIndex];
			m_dwAdder[nIndex] = new_adder[nIndex];
			m_dwMultiplier[nIndex] = new_multiplier[nIndex];
		}
	}

	public void SetState( uint state1, uint state2, uint state3)
	{
		m_dwState[0] = state1;
		m_dwState[1] = state2;
		m_dwState[2] = state3;
		// Example: 6, 3, 8 give slot 3 = (6 & 3) | 8 = 2 | 8 = 10; adders and multipliers stay as
		// they were.
		m_dwState[3] = (uint)((state1 & state2) | state3);
	}

	public void UpdateState( int nIndex )
	{
		m_dwState[nIndex] = (uint)(~m_dwState[nIndex] + m_dwAdder[nIndex]) * m_dwMultiplier[nIndex];
		m_dwState[nIndex] ^= m_dwState[nIndex] >> 0x10;
	}

	public uint UpdateUintState( int nIndex, uint dwData)
	{
		dwData = dwData ^ m_dwState[nIndex];
		UpdateState( nIndex );
		return dwData;
	}


	/// <summary>
	/// Whole words are XORed, each advancing the slot; leftover bytes take the current state's low
	/// byte first, then the slot advances once. nSize 7 means one word, three bytes and two
	/// advances.
	/// </summary>
	public void UpdateState( int nIndex, uint nSize, byte[] pMemory, int start_idx)
	{
		uint	nLength = nSize / 4;
		uint	nRemain		= nSize & 0x03;

		int nByteCount=start_idx;
		if( 0 < nLength )
		{
			for ( uint dwIndex = 0; dwIndex < nLength; dwIndex++ )
			{
				uint iState=BitConverter.ToUInt32(pMemory, nByteCount);
				iState=UpdateUintState(nIndex,iState);
				Buffer.BlockCopy(BitConverter.GetBytes(iState),0,pMemory,nByteCount,4);
				nByteCount+=4;
			}
		}

		if (0 < nRemain)
		{
			for ( uint dwIndex = 0; dwIndex < nRemain; dwIndex++ )
			{
				uint g_dwFlag = 255u << (byte)(dwIndex*8) ;
				uint u1 =m_dwState[nIndex] & g_dwFlag;

				pMemory[nByteCount] =  (byte)(pMemory[nByteCount] ^ (byte)((u1 >> (byte)(dwIndex * 8)))) ;
				nByteCount++;
			}
			UpdateState(nIndex);
		}
	}

	public uint GetUpdateState( int nIndex)
	{
		uint dwState = m_dwState[nIndex];
		UpdateState(nIndex);
		return dwState;
	}
	public uint GetState( int nIndex)
	{
		return m_dwState[nIndex];
	}
}
