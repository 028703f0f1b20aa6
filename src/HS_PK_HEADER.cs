using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using UnityEngine;

/// <summary>
/// 모든 패킷의 헤더의 최상위 추상 클래스.
/// </summary>
public abstract class HS_PK_HEADER
{
    /// <summary>
    /// Fixed header size in bytes: Length(2), HWord(2), LWord(2), wKeyIndex(2), bRelay(1),
    /// bPacketType(1). Bodies always start at this offset.
    /// </summary>
    public const int header_length = 10;
    
    public UInt16 Length;	// 가변적인 헤더 길이
    public UInt16 HWord;		// 패킷의 HWord
    public UInt16 LWord;		// 패킷의 LWord

    public UInt16 wKeyIndex;	// 암호화 Key
    public byte bRelay;		// 중계 정보
    public byte bPacketType;	// 압축 정보... 


    //언매넬징 할때 사용하는 메쏘드
    public abstract int ReadContent(byte[] buff, int index);
    //메넬징 할때 사용하는 메쏘드 
    public abstract void WriteContent(ArrayList buffer);

    public HS_PK_HEADER() 
    {
        wKeyIndex = 0;	// 암호화 Key
        bRelay = 0;		// 중계 정보
        bPacketType = 0;	// 압축 정보... 
    }

    /// <summary>
    /// 패킷 앞부분의 Header 정보를 byte 배열에서 읽어들인다.
    /// </summary>
    /// <param name="buff">byte 배열</param>
    protected void ReadHeader(byte[] buff)
    {
        int buff_start = 0;

        // BitConverter uses the host byte order, so the wire format assumes both ends share it.
        Length = BitConverter.ToUInt16(buff, buff_start);	// 가변적인 헤더 길이
        buff_start += sizeof(UInt16);
        HWord = BitConverter.ToUInt16(buff, buff_start);		// 패킷의 HWord
        buff_start += sizeof(UInt16);
        LWord = BitConverter.ToUInt16(buff, buff_start);		// 패킷의 LWord
        buff_start += sizeof(UInt16);
        wKeyIndex = BitConverter.ToUInt16(buff, buff_start);	// 암호화 Key
        buff_start += sizeof(UInt16);
        bRelay = buff[buff_start];		// 중계 정보
        buff_start += sizeof(byte);
        bPacketType = buff[buff_start];	// 압축 정보... 
        buff_start += sizeof(byte);
    }

    /// <summary>
    /// 패킷 앞부분의 Header 정보를 버퍼에 써 넣는다.
    /// </summary>
    /// <param name="buffer">byte 배열</param>
    protected void WriteHeader(ArrayList buffer)
    {
        // 여기서 Length는 채우지 않고 마지막에 채운다..

        buffer.AddRange(BitConverter.GetBytes(HWord));
        buffer.AddRange(BitConverter.GetBytes(LWord));
        buffer.AddRange(BitConverter.GetBytes(wKeyIndex));
        buffer.Add(bRelay);
        buffer.Add(bPacketType);
    }
    
    /// <summary>
    /// HS_PK_HEADER를 상속받은 객체에 패킷의 내용을 복사한다.
    /// </summary>
    /// <param name="buff"></param>
    /// <returns></returns>
    public int ReadPacket(byte[] buff)
    {
        ReadHeader(buff);
        int index = ReadContent(buff, header_length);

        return index;
    }

    /// <summary>
    /// HS_PK_HEADER를 상속받은 객체의 데이터를 Byte배열로 전송할 수 있게 바꾼다.
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    public void WritePacket(ArrayList buffer)
    {
        // Length is written last because it covers the whole packet including itself. Example: an
        // empty body gives 8 + 2 = 10.
        WriteHeader(buffer);
        WriteContent(buffer);
        Length = (UInt16)(buffer.Count + 2);
        // Prepending shifts every byte already in the buffer, so callers must pass a buffer that
        // holds only this packet.
        buffer.InsertRange(0, BitConverter.GetBytes(Length));
    }

    /// <summary>
    /// null이후의 문자열을 모두 지운다. 낭비하지 않으려고...
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public static string ExtendedTrim(string source)
    {
        // Keeps only the text before the first null. Everything after it is dropped before
        // trimming.
        string ret_string = source;

        int pos = ret_string.IndexOf('\0');

        if (pos > -1)
        {
            ret_string = source.Substring(0, pos + 1);//null문자까지 가져와야되니 +1
        }

        return ret_string.TrimEnd('\0').Trim();
    }

    /// <summary>
    /// Decodes with UTF8, not ASCII, despite the name. Trailing null padding and whitespace are
    /// removed.
    /// </summary>
    public static string ReadASCIIArray(byte[] buffer, int index, int maxlength)
    {
        string ret_string = System.Text.Encoding.UTF8.GetString(buffer, index, maxlength);
        //패킷에서 받아온 문자열에 빈공간이 있는것에 대한 추가 수정
        return ret_string.TrimEnd('\0').Trim();
    }

    public static string ReadUTF8Array(byte[] buffer, int index, int maxlength)
    {
        string ret_string = System.Text.Encoding.UTF8.GetString(buffer, index, maxlength);
        return ret_string.TrimEnd('\0').Trim();
    }

    public static string ReadUTF16Array(byte[] buffer, int index, int maxlength)
    {
        string ret_string = System.Text.Encoding.Unicode.GetString(buffer, index, maxlength);
        return ret_string.TrimEnd('\0').Trim();
    }

    /// <summary>
    /// An over-long string is logged and nothing is written. That shifts every later field of the
    /// packet.
    /// </summary>
    public static void WriteASCIIArray(ArrayList array, String str, int maxlength)
    {
        byte[] tmp_buffer = System.Text.Encoding.ASCII.GetBytes(str);
        if (tmp_buffer.Length > maxlength)
            Debug.LogError("string is too long");
        else
        {
            array.AddRange(tmp_buffer);
            if (tmp_buffer.Length < maxlength)
                array.AddRange(new byte[maxlength - tmp_buffer.Length]);
        }
    }

    /// <summary>
    /// maxlength is a byte count. The padding written is twice the difference in bytes.
    /// </summary>
    public static void WriteUTF16Array(ArrayList array, string str, int maxlength)
    {
        byte[] tmp_buffer = System.Text.Encoding.Unicode.GetBytes(str);
        if (tmp_buffer.Length > maxlength)
            Debug.Log("string is too long");
        else
        {
            array.AddRange(tmp_buffer);
            if (tmp_buffer.Length < maxlength)
                array.AddRange(new byte[(maxlength - tmp_buffer.Length) * 2]); // 유니코드는 길이가 지정이 다르므로 인코딩된 길이 2배로 반환
        }
    }
}
