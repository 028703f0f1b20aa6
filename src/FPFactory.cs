/*
 * Turns a received byte buffer into a typed packet object. CreatePacket reads the HWord and LWord
 * from the fixed header and asks each packet family's CreateHeader in turn for an empty object
 * that matches that pair. It stops at the first non-null answer. That object then parses the whole
 * buffer, header first and then body, through HS_PK_HEADER.ReadPacket. If no family knows the
 * pair, the result is null and no bytes are parsed.
 */
using System;
using System.Text;
using syviTia;

public class FPFactory
{
    /// <summary>
    /// 바이너리에 인코딩된 패킷에서 헤더를 읽어들인다. 헤더는 패킷의 종류에 따라 각각 다르게 생성된다.
    /// </summary>
    /// <param name="buf"></param>
    /// <returns>팩토링을 통해 생성된 헤더 패킷</returns>
    public static HS_PK_HEADER CreatePacket(PacketObject buf)
    {
        HS_PK_HEADER factory_obj = null;
        byte[] buff = buf.GetBytes();

        // Offsets 2 and 4 follow the layout ReadHeader uses: a 2-byte Length at offset 0, then
        // HWord, then LWord. BitConverter reads in the machine's byte order, which is the same
        // order WriteHeader uses.
        ushort hword = BitConverter.ToUInt16(buff, 2);
        ushort lword = BitConverter.ToUInt16(buff, 4);

        // The order of this chain matters. If two families claim the same pair, the earlier call
        // wins, so a family inserted higher up can shadow one further down.
        factory_obj = FPPacket.CreateHeader(hword, lword);

        // Each family returns null for pairs it doesn't recognize, and that null is what lets
        // control fall through to the next family.
        if (factory_obj == null)
            factory_obj = FPPacket_LSMC.CreatHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacket_R.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketBC.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketHO.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketBG.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketHO_R.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketHO_T.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacket_T.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSocialSL.CreateHeader(hword, lword);

        if (factory_obj == null)
            factory_obj = FPPacketSB.CreateHeader(hword, lword);
        

        if (factory_obj == null)
            factory_obj = FPPacketSL52.CreateHeader(hword, lword);            
        if (factory_obj == null)
            factory_obj = FPPacketSL64.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL65.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL66.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL67.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL68.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL69.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL70.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL71.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL72.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL73.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL74.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL75.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL76.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL77.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL78.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL79.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL80.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL81.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL82.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL83.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL84.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL85.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL86.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL87.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL88.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL89.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketBJ.CreateHeader(hword, lword);
        
        if (factory_obj == null)
            factory_obj = FPPacketVP.CreateHeader(hword, lword);
        if (factory_obj == null)
            factory_obj = FPPacketSL90.CreateHeader(hword, lword);
		if (factory_obj == null)
			factory_obj = FPPacketRL.CreateHeader(hword, lword);
		if (factory_obj == null)
			factory_obj = FPPacketSlot.CreateHeader(hword, lword);

		// When nothing matched, return null before any parsing. Callers must check for null
		// instead of expecting an exception.
		if (factory_obj == null)
            return null;
        
        // ReadPacket reads the header fields again from offset 0 and then passes index 10 to the
        // subclass's ReadContent. The end index it returns is discarded here.
        factory_obj.ReadPacket(buff);

        return factory_obj;            
    }

}
