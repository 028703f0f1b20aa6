/**
 *	@file		Packet.cs
 * 	@date		2013.8.10
 */

using System;
using System.Collections;

namespace syviTia
{
/// <summary>
/// Holds a private copy of packet bytes plus a write list created on demand.
/// </summary>
public class PacketObject
{
	protected byte[] _data = null ;
 	protected ArrayList     _write_buffer = null;


	//함수 처리부
public PacketObject () {}
public byte[] GetBytes ()
{
    return _data;
}

/// <summary>
/// Copies the first len bytes into a new array, so later changes to the caller's array do not reach
/// _data.
/// </summary>
public void SetBytes (byte[] data, int len)
{
    
    _data= new byte[len];

    System.Buffer.BlockCopy(data, 0 , _data, 0, len);

}

public void SetBytes (byte[] data, int start, int len)
{

    _data = new byte[len];

    System.Buffer.BlockCopy(data, start, _data, 0, len);

}

/// <summary>
/// Creates the list on the first call and returns the same list afterwards.
/// </summary>
public ArrayList GetWriteBuffer()
{
    if (_write_buffer == null) 
    {
        _write_buffer = new ArrayList();
    }
    return _write_buffer;
}




}
}
