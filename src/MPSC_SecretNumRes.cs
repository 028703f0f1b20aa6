/*
 * Receive-only reply that fills a fixed array of eight 4-byte values, reading 32 bytes in machine
 * byte order.
 */
using System;
using System.Collections;

public class MPSC_SecretNumRes : HS_PK_HEADER
{
    public UInt32[] dwSecretNum = new uint[8];

    public MPSC_SecretNumRes()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        // The bound of 8 matches the array's size. Reading the packet again overwrites the same
        // array in place.
        for( int i = 0; i < 8; i++ )
        {
            dwSecretNum[i] = BitConverter.ToUInt32( buff, index );
            index += sizeof( UInt32 );
        }

        return index;
    }


    public override void WriteContent(ArrayList buffer)
    {
    }

}
