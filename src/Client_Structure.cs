/*
 * Provides a Base64 encoder and decoder that work on C# strings and chars, plus plain data holders
 * for client settings, time bonuses, offers, VIP and level tables. The codec is stateless apart
 * from the static flag m_bComplex, which both encoding and decoding read to pick their symbol
 * table. CLIENT_INFO gathers the data holders as one list per table and also holds a SimpleJSON
 * array for rank rewards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class BASE64
{

    static string base64_chars ="ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

    /// <summary>
    /// Alternate symbol table indexed by 6-bit values in place of base64_chars when m_bComplex is
    /// true. Text must be decoded with the same setting it was encoded with, or the output will
    /// differ from the input.
    /// </summary>
    static string baseComplex = "aAbBcCdD=eEfF+gGhHiI9jJkKlLm8MnNoO7pPqQ6rRs5StTuUvV4wW3x2Xy1Y0zZ";

    /// <summary>
    /// Static, so one setting applies to every encode and decode call in the process.
    /// </summary>
    static bool m_bComplex = false;

    private  string orderId;
    private  string productId;

    /// <summary>
    /// Tests membership in the standard alphabet only. base64_decode uses this test to decide where
    /// to stop scanning.
    /// </summary>
    public static bool is_base64(char c)
    {
        if( (c >= '0' && c <= '9') || 
            (c >= 'a' && c <= 'z') || 
            (c >= 'A' && c <= 'Z') ||
                (c == '+') || (c == '/')){       
            return true;        
        }       
        return false;
    }

    public static string base64_encode(string p_data)
    {
        char[] bytes_to_encode = p_data.ToCharArray();
        return base64_encode(bytes_to_encode);
    }

    /// <summary>
    /// Packs each group of three input chars into four 6-bit indexes, maps them through the
    /// selected table and appends them to the result by string concatenation. Example: "Man" is
    /// 0x4D, 0x61, 0x6E. The first index is (0x4D &amp; 0xfc) &gt;&gt; 2 = 19, which is 'T', and
    /// the whole group yields "TWFu". An empty array returns an empty string.
    /// </summary>
    public static string base64_encode(char[] bytes_to_encode)
    {
        string ret = string.Empty;
        int i = 0;
        int j = 0;
        int in_len = bytes_to_encode.Length; 
        char[] char_array_3 = new char[3];
        char[] char_array_4 = new char[4];
        
        int endIdx = 0;
        
        while (in_len-- > 0)
        {
            char_array_3[i++] = bytes_to_encode[endIdx++];
            // A full group of three is emitted, then i returns to 0 for the next group.
            if (i == 3)
            {
                char_array_4[0] = (char)((char_array_3[0] & 0xfc) >> 2);
                char_array_4[1] = (char)(((char_array_3[0] & 0x03) << 4) + ((char_array_3[1] & 0xf0) >> 4));
                char_array_4[2] = (char)(((char_array_3[1] & 0x0f) << 2) + ((char_array_3[2] & 0xc0) >> 6));
                char_array_4[3] = (char)(char_array_3[2] & 0x3f);
                i = 0;
                for(; i < 4; i++)
                {
                    if (m_bComplex == true)
                        ret += baseComplex[char_array_4[i]];
                    else
                        ret += base64_chars[char_array_4[i]];
                }
                i = 0;
            }
        }
        
        // One or two chars are left over. They are zero-filled to three, i + 1 symbols are
        // emitted, and '=' pads the group to four. For "M", i is 1, so the indexes 19 and (0x4D &
        // 0x03) << 4 = 16 give "TQ", and "==" completes "TQ==".
        if (i > 0)
        {
            j = i;
            for(; j < 3; j++)
                char_array_3[j] = '\0';
            
            char_array_4[0] = (char)((char_array_3[0] & 0xfc) >> 2);
            char_array_4[1] = (char)(((char_array_3[0] & 0x03) << 4) + ((char_array_3[1] & 0xf0) >> 4));
            char_array_4[2] = (char)(((char_array_3[1] & 0x0f) << 2) + ((char_array_3[2] & 0xc0) >> 6));
            char_array_4[3] = (char)(char_array_3[2] & 0x3f);
            
            j = 0;
            for(; j < (i + 1); j++)
            {
                if (m_bComplex == true)
                    ret += baseComplex[char_array_4[j]];
                else
                    ret += base64_chars[char_array_4[j]];
            }
            // Appends 3 - i padding marks: two for one leftover char, one for two leftover chars.
            while((i++ < 3))
                ret += '=';
            
        }
        
        return ret;        
    }

    /// <summary>
    /// Reverses base64_encode four symbols at a time by turning table positions back into three
    /// chars. Scanning stops at the first '=' or at the first character outside the standard
    /// alphabet, and anything after that point is ignored.
    /// </summary>
    public static string base64_decode(string encoded_string)
    {
        int in_len = encoded_string.Length;
        int i = 0;
        int j = 0;
        int endIdx = 0;
        byte[] char_array_4 = new byte[4];
        byte[] char_array_3 = new byte[3];
        
        string ret = string.Empty;
        
        while (in_len-- > 0 && encoded_string[endIdx] != '=' && is_base64(encoded_string[endIdx]))
        {
            // Holds the raw symbol for now. It is converted to its table position only once the
            // group is complete.
            char_array_4[i++] = (byte)encoded_string[endIdx]; endIdx++;
            if (i ==4)
            {
                i = 0;
                for (; i <4; i++ )
                {
                    if (m_bComplex == true)
                        char_array_4[i] = (byte)baseComplex.IndexOf((char)char_array_4[i]);
                    else
                        char_array_4[i] = (byte)base64_chars.IndexOf((char)char_array_4[i]);
                }
                
                char_array_3[0] = (byte)((char_array_4[0] << 2) + ((char_array_4[1] & 0x30) >> 4));
                char_array_3[1] = (byte)(((char_array_4[1] & 0xf) << 4) + ((char_array_4[2] & 0x3c) >> 2));
                char_array_3[2] = (byte)(((char_array_4[2] & 0x3) << 6) + char_array_4[3]);
                
                i = 0;
                for (; i < 3; i++)
                    ret += (char)char_array_3[i];
                i = 0;
            }
        }
        
        // A trailing group of two or three symbols yields i - 1 chars. For "TQ", i is 2: (19 << 2)
        // + ((16 & 0x30) >> 4) = 77, so the output is the single char 'M'.
        if (i > 0)
        {
            j = i;
            for (; j < 4; j++)
                char_array_4[j] = 0;
            
            j = 0;
            for (; j < 4; j++)
            {
                if (m_bComplex == true)
                    char_array_4[j] = (byte)baseComplex.IndexOf((char)char_array_4[j]);
                else
                    char_array_4[j] = (byte)base64_chars.IndexOf((char)char_array_4[j]);
            }
            char_array_3[0] = (byte)((char_array_4[0] << 2) + ((char_array_4[1] & 0x30) >> 4));
            char_array_3[1] = (byte)(((char_array_4[1] & 0xf) << 4) + ((char_array_4[2] & 0x3c) >> 2));
            char_array_3[2] = (byte)(((char_array_4[2] & 0x3) << 6) + char_array_4[3]);
            
            j = 0;
            for (; j < (i - 1); j++)
                ret += (char)char_array_3[j];
        }
        
        return ret;
    }
    
}

/// <summary>
/// Default client settings, kept until real values are assigned, including version strings and game
/// port 20003.
/// </summary>
public class BASIC_INFO
{
    public string api_version = string.Empty;
    public string client_enc_key = string.Empty;
    public string ios_version = "1.0.1";
    public string ios_version_recommend = "1.0.1";
    public string apple_market = string.Empty;
    public string android_version = "1.0.1";
    public string android_version_recommend = "1.0.1";
    public string android_market = string.Empty;
    public string essential_message = string.Empty;
    public string recommend_message = string.Empty;
    public string game_serverip = "gameserver1.example";
    public int game_port = 20003;

    public BASIC_INFO()
    {
    }
}

public class TIME_BONUS
{
    public int bonus_type;
    public long bonus_money;
    public int connect_second;    
}

public class OFFER_LIST
{
    public int seq;
    public string item_name = string.Empty;
    public string item_info = string.Empty;
    public float item_price;
    public int item_ratio;
}

/// <summary>
/// Differs from OFFER_LIST by adding a product id, a request guid, an offer type as a plain int,
/// and a plugin id.
/// </summary>
public class OFFER
{
	public int seq;
	public string item_name = string.Empty;
	public string item_info = string.Empty;
	public float item_price;
	public int item_ratio;
	public string product_id;
	public string reqguid;
	public int offer_type;
	public string plugin_id;
}

/// <summary>
/// Extends OFFER_LIST with a typed category. The explicit values 0 to 7 fix the integer each member
/// maps to.
/// </summary>
public class OFFER_LIST_EXT : OFFER_LIST
{
    public enum OFFER_TYPE
    {
        STORE = 0,
        SPECIAL = 1,
        LIMMITED = 2,
        PREMIUM_PACKAGE = 3,
        LUCKY_CHIP_BOX = 4,
        BG_GOLDENBALL = 5,
        SPECIAL_DAY_CHIP_BOX = 6,
        DAILY_BIGWHEEL = 7,
    }

    public OFFER_TYPE offerType;
}

public class PREMIUM_OFFER_LIST
{
    public int seq;
    public int item_no;
    public string item_name = string.Empty;
    public float item_price;
    public float special_price;
    public string special_info = string.Empty;
    public float bonus_ratio;
    public long daily_reward1;
    public long daily_reward2;
    public long daily_reward3;
}

public class VIP_DATA
{
    public int auto_spin_limit;
    public int bet_step_limit;
    public int payment_level_bonus;
    public int daily_chip_bonus;
    public int daily_level_bonus;
    public int share_bonus_ratio;
    public int time_bonus_reset_cnt;
    public long start_point;
    public long end_point;
    public int quest_bonus_ratio;
}

public class LEVEL_DATA
{
    public int std_level;
    public long start_point;
    public long end_point;
    public long levelup_bonus;
    public int vip_level;
}

public class GLEVEL_DATA
{
    public int game_level;
    public long start_point;
    public long end_point;
    public long bonus_point;
    public int bonus_chip;
}

/// <summary>
/// Holds one list per data table, with each field named after its element type. EVENT_OFFER reuses
/// the OFFER_LIST shape, and rank_reward_info stays null until it is assigned.
/// </summary>
public class CLIENT_INFO
{
    public List<BASIC_INFO> BASIC_INFO = new List<BASIC_INFO>();
    public List<OFFER_LIST> OFFER_LIST = new List<OFFER_LIST>();
    public List<TIME_BONUS> TIMEBONUS_LIST = new List<TIME_BONUS>();
    public List<OFFER_LIST> EVENT_OFFER = new List<OFFER_LIST>();
    public List<PREMIUM_OFFER_LIST> PREMIUM_OFFER = new List<PREMIUM_OFFER_LIST>();
    public List<VIP_DATA> VIP_DATA = new List<VIP_DATA>();
    public List<LEVEL_DATA> LEVEL_DATA = new List<LEVEL_DATA>();
    public List<GLEVEL_DATA> GLEVEL_DATA = new List<GLEVEL_DATA>();
    public JSONArray rank_reward_info;
}
