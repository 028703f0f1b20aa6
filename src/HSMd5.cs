/**
 *	@file		hsMd5.cs
 * 	@brief		MD5 기반 패킷 다이제스트
 */

using System;

/// <summary>
/// Computes an MD5 hash incrementally: call MD5Init, then MD5Update any number of times, then
/// MD5Final. MD5Final returns the four state words XORed into one 32-bit value rather than a
/// 16-byte digest.
/// </summary>
public class HSMd5
{
     /// <summary>
     /// Four chaining words; MD5Init sets them and each MD5Transform adds its block result into
     /// them.
     /// </summary>
     protected  uint[] buf = new uint[4];
     /// <summary>
     /// Message length in bits as a 64-bit count, low word in bits[0] and high word in bits[1].
     /// </summary>
     protected  uint[] bits = new uint[2];
     /// <summary>
     /// Current 64-byte block; bytes not yet transformed wait here between MD5Update calls.
     /// </summary>
     protected  byte[] inBuf = new byte[64];

     /// <summary>
     /// One constant per step 0..63, added to the selected message word in MD5Transform.
     /// </summary>
     private static readonly uint[] ROUND_CONST =
     {
        3614090360u, 3905402710u,  606105819u, 3250441966u, 4118548399u, 1200080426u, 2821735955u, 4249261313u,
        1770035416u, 2336552879u, 4294925233u, 2304563134u, 1804603682u, 4254626195u, 2792965006u, 1236535329u,
        4129170786u, 3225465664u,  643717713u, 3921069994u, 3593408605u,   38016083u, 3634488961u, 3889429448u,
         568446438u, 3275163606u, 4107603335u, 1163531501u, 2850285829u, 4243563512u, 1735328473u, 2368359562u,
        4294588738u, 2272392833u, 1839030562u, 4259657740u, 2763975236u, 1272893353u, 4139469664u, 3200236656u,
         681279174u, 3936430074u, 3572445317u,   76029189u, 3654602809u, 3873151461u,  530742520u, 3299628645u,
        4096336452u, 1126891415u, 2878612391u, 4237533241u, 1700485571u, 2399980690u, 4293915773u, 2240044497u,
        1873313359u, 4264355552u, 2734768916u, 1309151649u, 4149444226u, 3174756917u,  718787259u, 3951481745u
     };

     /// <summary>
     /// Four rotate amounts per round, picked by round*4 + i%4; e.g. step 21 is round 1, i=5, index
     /// 5, shift 9.
     /// </summary>
     private static readonly uint[] ROUND_SHIFT =
     {
        7, 12, 17, 22,
        5,  9, 14, 20,
        4, 11, 16, 23,
        6, 10, 15, 21
     };

 public HSMd5(){}

/**
* 	@brief		다이제스트 초기화
*/
public void MD5Init()
{
	// Standard MD5 starting state, set together with a zero bit count.
	buf[0] = 0x67452301;
	buf[1] = 0xefcdab89;
	buf[2] = 0x98badcfe;
	buf[3] = 0x10325476;

	bits[0] = 0;
	bits[1] = 0;
}

/**
* 	@brief		메모리 블록을 다이제스트에 추가
* 	
* 	@param		buf - 데이터, len - 길이, start_idx - 시작 위치
*/
public void MD5Update(ref byte[] buf, uint len, int start_idx)
{
	uint count;
	// Inside this method buf is the byte-array parameter, which hides the state field; the state
	// changes only through MD5Transform.
	int pos = start_idx;

	// Adds len*8 to the 64-bit count: a wrap of the low word carries into bits[1], and len>>29
	// supplies the bits of len*8 above 32.
	count = bits[0];
	if( (bits[0] = count + (len << 3)) < count )
	{
		bits[1]++;
	}
	bits[1] += len >> 29;

	// bytes already waiting in inBuf
	count = (count >> 3) & 0x3f;

	// E.g. 10 bytes buffered and len 100: 54 bytes complete the block and are transformed, 46
	// remain, the loop is skipped, and they land in inBuf[0..45].
	if( count != 0 )
	{
		int offset = (int)count;
		uint space = 64 - count;

		if( len < space )
		{
			System.Buffer.BlockCopy(buf, pos, inBuf, offset, (int)len);
			return;
		}

		System.Buffer.BlockCopy(buf, pos, inBuf, offset, (int)space);
		MD5Transform();
		pos += (int)space;
		len -= space;
	}

	while( len >= 64 )
	{
		System.Buffer.BlockCopy(buf, pos, inBuf, 0, 64);
		MD5Transform();
		pos += 64;
		len -= 64;
	}

	// Fewer than 64 bytes are left here; the byte count kept in bits tells the next call or
	// MD5Final where they end.
	System.Buffer.BlockCopy(buf, pos, inBuf, 0, (int)len);
}

/**
* 	@brief		패딩 후 최종 다이제스트 계산
* 	
* 	@retval		4개 상태값을 xor한 값
*/
public uint MD5Final()
{
	uint count = (bits[0] >> 3) & 0x3f;
	int pos = (int)count;

	// Marks the end of the data with 0x80; count then becomes the bytes left after that marker.
	inBuf[pos] = 0x80;
	pos++;

	// bytes left in the block
	count = 63 - count;

	// Under 8 free bytes cannot hold the length, so this block is padded and transformed and a
	// fresh zeroed block takes the length; e.g. 60 bytes buffered leaves 3.
	if( count < 8 )
	{
		for( int i = 0; i < count; i++ )
		{
			inBuf[pos + i] = 0;
		}
		MD5Transform();

		for( int i = 0; i < 56; i++ )
		{
			inBuf[i] = 0;
		}
	}
	else
	{
		// E.g. 10 buffered bytes: 0x80 at 10, zeros at 11..55, length at 56..63.
		for( int i = 0; i < count - 8; i++ )
		{
			inBuf[pos + i] = 0;
		}
	}

	System.Buffer.BlockCopy(System.BitConverter.GetBytes(bits[0]), 0, inBuf, 56, 4);
	System.Buffer.BlockCopy(System.BitConverter.GetBytes(bits[1]), 0, inBuf, 60, 4);
	MD5Transform();

	// Folds the four words into the single 32-bit value that callers compare.
	return buf[0] ^ buf[1] ^ buf[2] ^ buf[3];
}

/// <summary>
/// Adds the round function of x, y, z plus data (word plus constant) to w, rotates left by s, adds
/// x; s is always 4..23, so 32-s is a valid shift.
/// </summary>
public uint md5_f1(uint w, uint x, uint y, uint z, uint data, uint s)
{
	w += (z ^ (x & (y ^ z))) + data;
	w = (w << (int)s) | (w >> (int)(32 - s));
	return w + x;
}

public uint md5_f2(uint w, uint x, uint y, uint z, uint data, uint s)
{
	w += (y ^ (z & (x ^ y))) + data;
	w = (w << (int)s) | (w >> (int)(32 - s));
	return w + x;
}

public uint md5_f3(uint w, uint x, uint y, uint z, uint data, uint s)
{
	w += (x ^ y ^ z) + data;
	w = (w << (int)s) | (w >> (int)(32 - s));
	return w + x;
}

public uint md5_f4(uint w, uint x, uint y, uint z, uint data, uint s)
{
	w += (y ^ (x | ~z)) + data;
	w = (w << (int)s) | (w >> (int)(32 - s));
	return w + x;
}

/**
* 	@brief		inBuf의 64바이트 블록 하나를 처리
*/
public void MD5Transform()
{
	uint[] block = new uint[16];
	for( int i = 0; i < 16; i++ )
	{
		block[i] = System.BitConverter.ToUInt32(inBuf, i * 4);
	}

	uint a = buf[0];
	uint b = buf[1];
	uint c = buf[2];
	uint d = buf[3];

	for( int step = 0; step < 64; step++ )
	{
		// Steps 0-15, 16-31, 32-47 and 48-63 are the four rounds; the round picks word order,
		// shift set and function.
		int round = step / 16;
		int i = step % 16;
		int wordIdx;

		switch( round )
		{
			case 0:  wordIdx = i;                break;
			// E.g. round 1, i=2 picks word 11.
			case 1:  wordIdx = (1 + 5 * i) % 16; break;
			case 2:  wordIdx = (5 + 3 * i) % 16; break;
			default: wordIdx = (7 * i) % 16;     break;
		}

		uint data = block[wordIdx] + ROUND_CONST[step];
		uint shift = ROUND_SHIFT[round * 4 + (i % 4)];
		uint next;

		switch( round )
		{
			case 0:  next = md5_f1(a, b, c, d, data, shift); break;
			case 1:  next = md5_f2(a, b, c, d, data, shift); break;
			case 2:  next = md5_f3(a, b, c, d, data, shift); break;
			default: next = md5_f4(a, b, c, d, data, shift); break;
		}

		// Rotates the registers so the next step's w is the old d.
		a = d;
		d = c;
		c = b;
		b = next;
	}

	// Adds into the chaining state, wrapping modulo 2^32.
	buf[0] += a;
	buf[1] += b;
	buf[2] += c;
	buf[3] += d;
}

}
