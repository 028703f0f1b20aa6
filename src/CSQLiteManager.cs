/*
 * Serves game data from SQLite files registered by name in dblist: a basic-info database for VIP,
 * level, time-bonus, offer and rank-reward tables, and a language-specific database for quests and
 * game tips. Init opens and registers a database once per name. Initialize prefixes the tip/quest
 * name with the client language, so it has to run before that database is registered and queried.
 * Each lookup builds a command through CSQLite.CreateCommand and reads the first row or all rows,
 * returning zero, empty or null when the command or row is missing; Read* methods hand the
 * unexecuted command to the caller instead.
 */
using UnityEngine;

using System;
using System.Text;
using System.Collections.Generic;

using SimpleJSON;
using Mono.Data.Sqlite;

public class CSQLiteManager : CBaseDisposable
{
	/// <summary>
	/// Open databases keyed by the name passed to Init; the lookups below index it directly, so a
	/// name that was never registered throws KeyNotFoundException.
	/// </summary>
	Dictionary<string, CDATABASE_INFO> dblist;

	public CSQLiteManager()
	{
		this.dblist = new Dictionary<string, CDATABASE_INFO>();
	}
	
	protected override void FreeManagedObjects()
	{
		if (this.dblist != null && this.dblist.Count>0)
		{
			// Only the basic-info and tip/quest databases are disposed here; Clear then drops
			// every entry and the dictionary itself is released.
			if (this.dblist.ContainsKey(this.BASIC_INFO)==true)
			{
				this.dblist[this.BASIC_INFO].Dispose();
				this.dblist[this.BASIC_INFO] = null;
			}
			
			if (this.dblist.ContainsKey(this.GAMETIP_QUESTLIST)==true)
			{
				this.dblist[this.GAMETIP_QUESTLIST].Dispose();
				this.dblist[this.GAMETIP_QUESTLIST] = null;
			}
			
			this.dblist.Clear();
			this.dblist = null;
		}
	}

	/// <summary>
	/// Key and file name of the database most lookups read; Init with this name must have run
	/// before any of them.
	/// </summary>
	string BASIC_INFO = "basic_info";
	/// <summary>
	/// Suffix of the tip/quest database name; Initialize turns it into language name plus suffix,
	/// for example en_gtql2 when the language name is en.
	/// </summary>
	string GAMETIP_QUESTLIST = "_gtql2";

	public void Initialize()
	{
		// Each call prepends the language name again, so a second call gives a name such as
		// enen_gtql2 that no longer matches what Init registered.
		this.GAMETIP_QUESTLIST = ClientInfo.Instance.GetLanguageName() + this.GAMETIP_QUESTLIST;
	}

	public void Init(string dbname, string key=null)
	{
		Debug.Log("CSQLite init " + dbname);
		// A name already present keeps its first connection and key; the new key is ignored and no
		// second file is opened.
		if (this.dblist.ContainsKey(dbname) == false)
		{
			this.dblist.Add(dbname, new CDATABASE_INFO(dbname, key));
		} 
	}
	
	public string[] LoadUserList()
	{
		string[] UserList = null;
		
		return UserList;
	}
	
	public string LoadLastUser()
	{
		string lastUserId = null;
		
		return lastUserId;
	}
	
	public bool HasUser()
    {
		bool has = false;
		return has;
	}
	
	public string GetPassword(string userid)
	{
		string pw = null;
		return pw;
	}

	public void AddUser(string userid, string pw, bool isguest)
    {
	}
	
	public void UpdateUser(string userid, string pw, bool isguest)
    {
	}
	
	public void AccountLink(string newUserId,  string pw)
    {
	}
	
	public void DeleteUser(string userid)
    {
	}
	
	public bool IsGuestUser(string userid)
    {
		bool isguest = false;
		return isguest;
	}
	
	public int GetVIPShareBonusRatio(int viplv)
	{
		int ratio = 0;
		// Returns 0 when the connection is closed or no VIP_INFO row has this level.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT SHARE_BONUS_RATIO FROM VIP_INFO WHERE VIP_LEVEL='{0}';", viplv));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					// The column is read as a float and cast, which truncates toward zero: 12.9
					// becomes 12.
					ratio = (int)rdr.GetFloat(0);
				}
			}
			cmd.Dispose();
		}
		return ratio;
	}

	public int GetVIPPaymentLevelBonus(int viplv)
	{
		int ratio = 0;
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT PAYMENT_LEVEL_BONUS FROM VIP_INFO WHERE VIP_LEVEL='{0}';", viplv));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					ratio = rdr.GetInt32(0);
				}
			}
			cmd.Dispose();
		}
		return ratio;
	}

	public float GetVIPQuestBonusRatio(int viplv)
	{
		float ratio = 0f;
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT QUEST_BONUS_RATIO FROM VIP_INFO WHERE VIP_LEVEL='{0}';", viplv));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					// Unlike GetVIPShareBonusRatio, this ratio keeps its fraction, so 1.5 stays
					// 1.5.
					ratio = rdr.GetFloat(0);
				}
			}
			cmd.Dispose();
		}
		return ratio;
	}
		
	public VIP_DATA GetVipDataByPoint(long point)
	{
		VIP_DATA vdat = null;
		// Picks the first row SQLite yields whose END_POINT is strictly greater than point, so a
		// point equal to a level's END_POINT does not match that level; null when no row matches.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT * FROM VIP_INFO WHERE END_POINT > {0} LIMIT 1;", point));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					vdat = new VIP_DATA();
					// Columns are read by position from SELECT *, starting at 1, so the mapping
					// depends on VIP_INFO's column order; column 0 is not read, and the two ratio
					// columns are truncated to int.
					vdat.start_point = rdr.GetInt64(1);
					vdat.end_point = rdr.GetInt64(2);
					vdat.payment_level_bonus = rdr.GetInt32(3);
					vdat.daily_chip_bonus = rdr.GetInt32(4);
					vdat.daily_level_bonus = rdr.GetInt32(5);
					vdat.share_bonus_ratio = (int)rdr.GetFloat(6);
					vdat.quest_bonus_ratio = (int)rdr.GetFloat(7);
				}
			}
			cmd.Dispose();
		}
        return vdat;
	}
	
	public VIP_DATA GetVipData(int viplv)
	{
		VIP_DATA vdat = null;
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT * FROM VIP_INFO WHERE VIP_LEVEL='{0}';", viplv));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					vdat = new VIP_DATA();
					// Uses the same positional mapping as GetVipDataByPoint, so both fill VIP_DATA
					// identically for the same row.
					vdat.start_point = rdr.GetInt64(1);
					vdat.end_point = rdr.GetInt64(2);
					vdat.payment_level_bonus = rdr.GetInt32(3);
					vdat.daily_chip_bonus = rdr.GetInt32(4);
					vdat.daily_level_bonus = rdr.GetInt32(5);
					vdat.share_bonus_ratio = (int)rdr.GetFloat(6);
					vdat.quest_bonus_ratio = (int)rdr.GetFloat(7);
				}
			}
			cmd.Dispose();
		}
        return vdat;
	}

	public long GetUserLvStartPoint(int userlv)
	{
		long point = 0;		
		// Returns 0 both for a level whose START_POINT is 0 and for a level with no row, so
		// callers cannot tell these apart.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT START_POINT FROM LEVEL_INFO WHERE STD_LEVEL='{0}';", userlv));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					point = rdr.GetInt64(0);
				}
			}
			cmd.Dispose();
		}
		return point;
	}
	
	public long GetUserLvEndPoint(int userlv)
	{
		long point = 0;		
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT END_POINT FROM LEVEL_INFO WHERE STD_LEVEL='{0}';", userlv));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					point = rdr.GetInt64(0);
				}
			}
			cmd.Dispose();
		}
		return point;
	}
	
	public long GetTimeBonus(int bonustype)
	{
		long bonus = 0;		
		// Returns 0 when the bonus type has no row or the connection is closed.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT BONUS_MONEY FROM TIME_BONUS WHERE BONUS_TYPE='{0}';", bonustype));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					bonus = rdr.GetInt64(0);
				}
			}
			cmd.Dispose();
		}
		return bonus;
	}
	
	
	public int GetEventOfferCount()
	{
		int count = 0;
		// Counts the OFFER_TYPE 1 rows that ReadEventOffer and ReadEventOfferOrderBySeqDesc list.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT count(*) FROM ALL_OFFER_LIST WHERE OFFER_TYPE='1';"));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					count = rdr.GetInt32(0);
				}
			}
			cmd.Dispose();
		}
		return count;
	}
	
	public SqliteCommand ReadEventOffer()
	{
		SqliteCommand cmd = null;
		
		// Returns the command unexecuted, or null when the connection is closed; the caller runs
		// ExecuteReader, reads SEQ, ITEM_PRICE, ITEM_INFO and BONUS_RATIO at positions 0 to 3, and
		// owns the command afterwards.
		cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT SEQ,ITEM_PRICE,ITEM_INFO,BONUS_RATIO FROM ALL_OFFER_LIST WHERE OFFER_TYPE='1';"));
		
		return cmd;
	}
	
	public SqliteCommand ReadEventOfferOrderBySeqDesc()
	{
		SqliteCommand cmd = null;
		
		// Same rows and columns as ReadEventOffer, highest SEQ first.
		cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT SEQ,ITEM_PRICE,ITEM_INFO,BONUS_RATIO FROM ALL_OFFER_LIST WHERE OFFER_TYPE='1' ORDER BY SEQ DESC;"));
		
		return cmd;
	}
	
	public OFFER_LIST GetBasicOffer(int seq)
	{
		OFFER_LIST offer = null;
		// Matches only OFFER_TYPE 0, so a SEQ that exists under another type returns null.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT SEQ,ITEM_NAME,ITEM_PRICE,ITEM_INFO,BONUS_RATIO FROM ALL_OFFER_LIST WHERE SEQ={0} AND OFFER_TYPE='0';", seq));
		
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					offer = new OFFER_LIST();
					// Positions 0 to 4 follow the SELECT list above, not the table order, and
					// GetInt16 limits SEQ to the short range.
					offer.seq = (short)rdr.GetInt16(0);
					offer.item_name = rdr.GetString(1);
					offer.item_price = rdr.GetFloat(2);
					offer.item_info = rdr.GetString(3);
					offer.item_ratio = rdr.GetInt32(4);
				}
			}
			cmd.Dispose();
		}
		return offer;
	}
	
	public SqliteCommand ReadBasicOfferOrderBySeqDesc()
	{
		SqliteCommand cmd = null;
		
		// OFFER_TYPE 0 counterpart of ReadEventOfferOrderBySeqDesc, with the same four columns and
		// the same caller-owned command.
		cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT SEQ,ITEM_PRICE,ITEM_INFO,BONUS_RATIO FROM ALL_OFFER_LIST WHERE OFFER_TYPE = '0' ORDER BY SEQ DESC;"));
		
		return cmd;
	}
	
	public long GetGameLvStartPoint(int gamelv)
	{
		long point = 0;		
		// Each of the three GAME_LEVEL_INFO lookups returns 0 for a level without a row.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT START_POINT FROM GAME_LEVEL_INFO WHERE GAME_LEVEL='{0}';", gamelv));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					point = rdr.GetInt64(0);
				}
			}
			cmd.Dispose();
		}
		return point;
	}
	
	public long GetGameLvEndPoint(int gamelv)
	{
		long point = 0;		
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT END_POINT FROM GAME_LEVEL_INFO WHERE GAME_LEVEL='{0}';", gamelv));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					point = rdr.GetInt64(0);
				}
			}
			cmd.Dispose();
		}
		return point;
	}
	
	public long GetGameLvBonusPoint(int gamelv)
	{
		long point = 0;		
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT BONUS_POINT FROM GAME_LEVEL_INFO WHERE GAME_LEVEL='{0}';", gamelv));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					point = rdr.GetInt64(0);
				}
			}
			cmd.Dispose();
		}
		return point;
	}
	
	public SqliteCommand ReadRankReward(int ranktype)
	{
		SqliteCommand cmd = null;		
		// Returns an unexecuted command over all RANK_REWARD_INFO columns; RankingReward reads
		// positions 2, 3 and 4 as rank from, rank to and reward, and ownership of the command
		// passes to the caller.
		cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT * FROM RANK_REWARD_INFO WHERE RANK_TYPE='{0}';", ranktype));
		return cmd;
	}
	
	public string[] GetAllOfferListSeq()
	{
		string[] ids = null;
		// Returns null rather than an empty array when ALL_OFFER_LIST has no rows; each SEQ is
		// read as a 64-bit integer and turned into its decimal string.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand("SELECT SEQ FROM ALL_OFFER_LIST;");
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				List<string> idlist = new List<string>();
				
				while (rdr != null && rdr.Read())
				{
					idlist.Add(rdr.GetInt64(0).ToString());
				}
				if (idlist.Count > 0) {
					ids = idlist.ToArray();
				}
			}
			cmd.Dispose();
		}
		return ids;
	}
	
	public string ReadAllItemIds()
	{
		string ids = string.Empty;
		
		// Builds a comma-separated list: SEQs 3, 7 and 9 give "3,7,9" once the trailing comma is
		// trimmed, and no rows give an empty string.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand("SELECT SEQ FROM ALL_OFFER_LIST;");
		
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				while (rdr != null && rdr.Read())
				{
					ids += rdr.GetInt64(0).ToString() + ",";
				}				
			}
			
			cmd.Dispose();
		}
		
		if (ids.Length > 0) {
			ids = ids.TrimEnd(',');
		}
		
		return ids;
	}
	
	public OFFER_LIST_EXT GetLimitedOffer()
	{
		OFFER_LIST_EXT offer = null;
		// Takes only the first OFFER_TYPE 4 row, and SPECIAL_INFO rather than ITEM_INFO goes into
		// item_info.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand("SELECT SEQ,SPECIAL_INFO FROM ALL_OFFER_LIST WHERE OFFER_TYPE='4';");
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					offer = new OFFER_LIST_EXT();
					offer.seq =  (short)rdr.GetInt16(0);
					offer.item_info = rdr.GetString(1);
				}
			}
			cmd.Dispose();
		}
		return offer;
	}
	

	public void InsertPayment(string guid, string product_id, string plugin_id)
	{
	}

	public void UpdatePaymentForSuccess(string order_id, string guid, string product_id, string plugin_id)
	{
	}
	
	public void DeletePaymentForFailOrCancel(string guid)
	{
	}
	
	public void DeletePaymentForDeploy(string order_id)
	{
	}

	//Added to chcek item id 
	public OFFER GetOffer(int seq)
	{
		OFFER offer = null;
		// SELECT * is mapped by position, so table columns 0 to 5 land in seq, offer_type,
		// item_name, item_price, item_info and item_ratio.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand(string.Format("SELECT * FROM ALL_OFFER_LIST WHERE SEQ={0};", seq));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					offer = new OFFER();
					offer.seq = (short)rdr.GetInt16(0);
					offer.offer_type = rdr.GetInt32(1);
					offer.item_name = rdr.GetString(2);
					offer.item_price = rdr.GetFloat(3);
					offer.item_info = rdr.GetString(4);
					offer.item_ratio = rdr.GetInt32(5);
				}
			}
			cmd.Dispose();
		}
		return offer;
	}
	
	public OFFER_LIST_EXT GetOffer(string itemNo)	// 해당 item_id로 판매중인 물품이 있는지 점검후 관련 물품인 경우 offer_type, price, 해당 id등의 정보 반환
	{
		OFFER_LIST_EXT offer = null;
		
		// itemNo is bound as the @seq parameter rather than formatted into the SQL text.
		SqliteCommand cmd = this.dblist[this.BASIC_INFO].sqlite.CreateCommand("SELECT * FROM ALL_OFFER_LIST WHERE SEQ=@seq;");

		if (cmd != null)
		{
			cmd.Parameters.AddWithValue("@seq", itemNo);
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					offer = new OFFER_LIST_EXT();
					offer.seq =  (short)rdr.GetInt16(0);
					int offer_type = rdr.GetInt32(1);
					offer.item_name = rdr.GetString(2);
					offer.item_price = rdr.GetFloat(3);
					offer.item_info = rdr.GetString(4);
					offer.item_ratio = rdr.GetInt32(5);
					
					// Several raw OFFER_TYPE codes collapse to one category: 0 and 1 become STORE,
					// 2 and 3 SPECIAL, 15 to 18 BG_GOLDENBALL; an unlisted code such as 5 leaves
					// offerType unassigned here.
					switch(offer_type) {
					case 0:
					case 1:
						offer.offerType = OFFER_LIST_EXT.OFFER_TYPE.STORE;
						break;
					case 2:
					case 3:
						offer.offerType = OFFER_LIST_EXT.OFFER_TYPE.SPECIAL;
						break;
					case 4:
						offer.offerType = OFFER_LIST_EXT.OFFER_TYPE.LIMMITED;
						break;
					case 9:
						offer.offerType = OFFER_LIST_EXT.OFFER_TYPE.PREMIUM_PACKAGE;
						break;
					case 10:
						offer.offerType = OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX;
						break;
					case 15:
					case 16:
					case 17:
					case 18:
						offer.offerType = OFFER_LIST_EXT.OFFER_TYPE.BG_GOLDENBALL;
						break;
					case 27:
						offer.offerType = OFFER_LIST_EXT.OFFER_TYPE.SPECIAL_DAY_CHIP_BOX;
						break;
					case 28:
						offer.offerType = OFFER_LIST_EXT.OFFER_TYPE.DAILY_BIGWHEEL;
						break;
					} 
				}
			}
		}
		return offer;
	}

	public JSONNode GetQuest(int seq)
	{
		JSONNode ret = null;
		// Reads from the language-specific database, so Initialize and then Init with the prefixed
		// name must have run; the eight columns fill a JSON object, six as ints and the name and
		// detail as strings.
		SqliteCommand cmd = this.dblist[this.GAMETIP_QUESTLIST].sqlite.CreateCommand(string.Format("SELECT REPEAT_YN,NESTED_YN,REWARD_TYPE,REWARD_AMOUNT,NEXT_QUEST,GAME_TYPE,QUEST_NAME,QUEST_DETAIL FROM QUEST WHERE SEQ='{0}';", seq));
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					ret  = new JSONClass();
					ret["REPEAT_YN"].AsInt = rdr.GetInt32(0);
					ret["NESTED_YN"].AsInt = rdr.GetInt32(1);
					ret["REWARD_TYPE"].AsInt = rdr.GetInt32(2);
					ret["REWARD_AMOUNT"].AsInt = rdr.GetInt32(3);
					ret["NEXT_QUEST"].AsInt = rdr.GetInt32(4);
					ret["GAME_TYPE"].AsInt = rdr.GetInt32(5);
					ret["QUEST_NAME"] = rdr.GetString(6);
					ret["QUEST_DETAIL"] = rdr.GetString(7);
				}
			}
			cmd.Dispose();
		}
		
		return ret;
	}
	
	public string GetGameTip(int gametype)
	{
		string ret = string.Empty;
		
		// ORDER BY RANDOM() LIMIT 1 picks one tip for the game type at random on each call; an
		// empty string comes back when the type has none.
		SqliteCommand cmd = this.dblist[this.GAMETIP_QUESTLIST].sqlite.CreateCommand(string.Format("SELECT TIP_MSG FROM GAME_TIP WHERE GAME_TYPE='{0}' ORDER BY RANDOM() LIMIT 1;", gametype));
		
		if (cmd != null)
		{
			using (SqliteDataReader rdr = cmd.ExecuteReader())
			{
				if (rdr != null && rdr.Read())
				{
					ret = rdr.GetString(0);
				}
			}
			cmd.Dispose();
		}
		return ret;
	}
	
	public bool IsLoadGameTipQuestList()
	{
		// True once Init has registered the current language-prefixed name, letting callers check
		// before GetQuest or GetGameTip index the dictionary.
		if (this.dblist != null && this.dblist.ContainsKey(this.GAMETIP_QUESTLIST))
		{
			return true;
		}
		
		return false;
	}
}
