/*
 * Holds a three-byte message of an option type, its check state and a seat. ReadContent and
 * WriteContent use the same field order, so a written message reads back unchanged.
 */
using UnityEngine;
using System.Collections;
using System;

public class MPBT_SB_CHECKOPTION_INFO : HS_PK_HEADER{
	public enum Type : int //타입 열거형
	{
		eCI_STANDUPNEXTHAND = 0, //게임 완료 후 일어나기
	};

	public byte bType; //MPBT_SB_CHECKOPTION_INFO.Type
	public byte bCheck; //체크상태 기본정보 
	public sbyte cSeat; //내자리
	
	public MPBT_SB_CHECKOPTION_INFO() {}

    public override int ReadContent(byte[] buff, int index)
    {
        bType = buff[index];
        index += 1;
        bCheck = buff[index];
        index += 1;
        // The cast reinterprets the byte as signed, so 0xFF becomes -1. WriteContent casts it back
        // to byte, which restores 0xFF.
        cSeat = (sbyte)buff[index];
        index += 1;
        return index;
    }
	
	public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bType);
        buffer.Add(bCheck);
        buffer.Add((byte)cSeat);
    }
};
