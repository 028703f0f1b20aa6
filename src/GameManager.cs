/*
 * Keeps game-wide state and helpers behind a lazily found singleton: table and tournament values,
 * the time bonus deadline, and text formatting for money, times, flags, hand ranks and emoticons.
 * Start restores saved options and the daily flag, then downloads a share-info JSON array into
 * shareinfoarray. That array feeds two things: deep-link parsing, which fills the share key or
 * reward info on AndroidManager, and the Facebook post builders, which look up picture and link
 * entries by their "type". Each posting path checks for publish_actions, asks for it if missing,
 * posts to the feed, and on success queues a reward request through AndroidManager's MGAS client.
 * The callbacks read state the posting methods stored in fields, so a post must be started before
 * its callback runs.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Facebook.Unity;
using SimpleJSON;

public class GameManager : MonoBehaviour
{
	public enum eClass
	{
		Beginner = 0,	
		Regular = 1,
		Semi_Pro = 2,
		Pro = 3,
	}
	public enum eGameType
	{
		GAME_TYPE_NORMAL = 0,
		GAME_TYPE_TOURNAMENT,
	}

	/// <summary>
	/// Selects a branch in ToStringMoney; MONEY_TYPE_NODALAR has no branch of its own and takes the
	/// final branch, whose output matches MONEY_TYPE_TABLE.
	/// </summary>
	public enum eMoneyPrintType
	{
		MONEY_TYPE_NORMAL = 0,
		MONEY_TYPE_NODALAR,
		MONEY_TYPE_SHORT,
		MONEY_TYPE_TABLE,
		MONEY_TYPE_JACKPOT,
		MONEY_TYPE_BONUS,
		MONEY_TYPE_MONEY,
		MONEY_TYPE_FLOAT,
		MONEY_TYPE_NODALAR_FLOAT,
	}

	/// <summary>
	/// Chooses the endpoint path and fixed query parameters that GetWebUrl puts in front of the
	/// caller's query string.
	/// </summary>
	public enum eWebReqAddressType
	{
		eWebReqAddressType_GetMemoListCall = 0,
		eWebReqAddressType_GetMemoContentCall,
		eWebReqAddressType_SetMemoPreventCall,
		eWebReqAddressType_SetMemoRemoveCall,
		eWebReqAddressType_SendMemoCall
	}
	
	public string CLIENT_VERSION;

	private uint _dwTableNo;
	private eClass _eClass;
	private byte _bMaxUser;
	/// <summary>
	/// Maps a two-letter code to a numeric id; stays null until the first GetFlag call builds it
	/// through InitFlag.
	/// </summary>
	private Dictionary<string, int> _arrFlag;

	/// <summary>
	/// Invite entries recorded by AddSendInvite and searched by IsFindSendInvite; it grows without
	/// a limit or a duplicate check.
	/// </summary>
	private List<string> _arrFBSendInvite = new List<string>();

	private eGameType _eGameType;

	public MS_DBLoginInfo2 loginInfo;

	public int iTimeBonusType = 0;
	public eStoreType _eStoreType = eStoreType.GOOGLE;

	/// <summary>
	/// Time at which the time bonus becomes due. It starts at the object's creation time, so until
	/// RegisterTimeBonus runs, TimeChecker treats the bonus as already due.
	/// </summary>
	public System.DateTime tTimeBonus = DateTime.Now;

	// Tournament
	private long _lTournamentRebuyMoney;
	private long _lTournamentAddonMoney;
	private long _lTournamentAddonChips;

	/// <summary>
	/// Chat tokens matched exactly by the emoticon methods. Index i here lines up with index i in
	/// _arrEmoticonAnimationName, e.g. index 10 "(sleeping!)" maps to "sleepy" and index 1 "(sad!)"
	/// maps to "cry".
	/// </summary>
	private string[] _arrEmoticonMsg = new string[] 
	{ 
		"(angry!)", "(sad!)", "(goodbye!)", "(goodluck!)", 
		"(happy!)", "(hi!)", "(hurryup!)", "(hush!)", 
		"(nicehands!)", "(ohgod!)", "(sleeping!)", "(sorry!)", 
		"(tongue!)", "(welcome!)", "(what!)", "(wow!)" 
	};


	/// <summary>
	/// Parallel to _arrEmoticonMsg, 16 entries each; both arrays must keep equal length and order,
	/// because GetEmoticonAnimationName reads this one with the other's loop index.
	/// </summary>
	private string[] _arrEmoticonAnimationName = new string[] 
	{ 
		"angry", "cry", "goodbye", "goodluck", 
		"happy", "hi", "hurryup", "hush", 
		"nicehands", "ohgod", "sleepy", "sorry", 
		"tongue", "clap", "what", "wow"
	};

	/// <summary>
	/// Uses an order of its own that is not parallel to _arrEmoticonMsg: index 0 here is
	/// "room_emoticon_hi" while index 0 there is "(angry!)".
	/// </summary>
	protected string[] _arrEmoticonName = new string[] 
	{ 
		"room_emoticon_hi", "room_emoticon_ohgod", "room_emoticon_happy", "room_emoticon_tongue", 
		"room_emoticon_sleeping", "room_emoticon_nicehands", "room_emoticon_what", "room_emoticon_goodluck", 
		"room_emoticon_wow", "room_emoticon_angry", "room_emoticon_hurryup", "room_emoticon_sorry", 
		"room_emoticon_goodbye", "room_emoticon_hush", "room_emoticon_welcome", "room_emoticon_cry" 
	};
	
	public eClass GameClass
	{
		get { return _eClass; }
		set { _eClass = value; }
	}

	public eGameType GameType
	{
		get { return _eGameType; }
		set { _eGameType = value; }
	}

	public uint dwTableNo
	{
		get { return _dwTableNo; }
		set { _dwTableNo = value; }
	}

	public byte bMaxUser
	{
		get { return _bMaxUser; }
		set { _bMaxUser = value; }
	}

	public long lTournamentRebuyMoney
	{
		get { return _lTournamentRebuyMoney; }
		set { _lTournamentRebuyMoney = value; }
	}

	public long lTournamentAddonMoney
	{
		get { return _lTournamentAddonMoney; }
		set { _lTournamentAddonMoney = value; }
	}

	public long lTournamentAddonChips
	{
		get { return _lTournamentAddonChips; }
		set { _lTournamentAddonChips = value; }
	}
	
	private static GameManager _instance = null;
	[SerializeField]
	protected GameObject goManager;
	public System.DateTime sDate;
	
	/// <summary>
	/// Finds the GameManager in the loaded scenes on first use and caches it. Unity's object truth
	/// test also treats a destroyed instance as missing, so the lookup runs again. Returns null
	/// when no GameManager exists, and nothing prevents a second one from existing.
	/// </summary>
	public static GameManager Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			return _instance;
		}
	}

	
	void Awake()
	{
		// Keeps the serialized goManager object alive across scene loads, so goManager must be
		// assigned in the inspector; Unity preserves an object this way only if it is a root
		// object.
		DontDestroyOnLoad(goManager);
	}
	
	void Start()
	{
		// Today at midnight, compared below with the stored "date" preference.
		sDate = System.DateTime.Today;
		System.DateTime sDate2;
		// With no stored "date", a fixed past default is used, so the difference is many days and
		// the daily flag gets set. DateTime.Parse uses the current culture, so the stored text
		// must be in a form that this culture reads back.
		if (!PlayerPrefs.HasKey("date"))
		{
			sDate2 = System.DateTime.Parse("2/2/2014 12:00:00 AM");
		}
		else
		{
			sDate2 = System.DateTime.Parse(PlayerPrefs.GetString("date"));
		}
		System.TimeSpan Datetime = sDate - sDate2;
		
		// Any difference of one whole day or more, forward or backward, sets _iDaily to 1; only a
		// stored value less than a day from today's midnight gives 0. Start reads "date" but does
		// not write it.
		if (Datetime.Days != 0)
		{
			LobbyManager.Instance._iDaily = 1;
		}
		else
		{
			LobbyManager.Instance._iDaily = 0;
		}

		// Option keys in fOption order: index 0 is sound volume, 1 is bgm volume, 2 is vibration.
		// The loop runs to fOption.Length but indexes this array, so fOption must hold no more
		// than these eight entries. A missing key defaults to 1f.
		string[] strOption = { "sound", "bgm", "vibration", "tutorial", "facebookacc", "gcm","system","friend"};
		for (int i = 0; i < SceneManager.Instance.fOption.Length; i++)
		{
			if (!PlayerPrefs.HasKey(strOption[i]))
				SceneManager.Instance.fOption[i] = 1f;
			else
				SceneManager.Instance.fOption[i] = PlayerPrefs.GetFloat(strOption[i]);
		}
		AudioManager.Instance.SetVolume(SceneManager.Instance.fOption[0]);
		AudioManager.Instance.SetBgmVolume(SceneManager.Instance.fOption[1]);

		// Vibration is on only when the stored option is exactly 1f; any other value, including
		// 0.5f, turns it off.
		if (SceneManager.Instance.fOption[2] == 1f)
		{
			AssignManager.Instance.bVibration = true;
		}
		else
		{
			AssignManager.Instance.bVibration = false;
		}

		// load share info
		string _assetbudnleType = "assetbundle";
		// The build type picks the share-info file: MARKET and REAL read fs.txt, DEV_OUTSIDE and
		// DEVELOPER read fs-dev.txt, DEV_QA reads fs-qa.txt, and any other value also falls back
		// to fs.txt.
		string postfix = string.Empty;
		if (GlobalDefine._My_Developer == MY_DEVELOPER.MARKET || GlobalDefine._My_Developer == MY_DEVELOPER.REAL)
		{
			postfix = string.Empty;
		}
		else if (GlobalDefine._My_Developer == MY_DEVELOPER.DEV_OUTSIDE || GlobalDefine._My_Developer == MY_DEVELOPER.DEVELOPER)
		{
			postfix = "-dev";
		}
		else if (GlobalDefine._My_Developer == MY_DEVELOPER.DEV_QA)
		{
			postfix = "-qa";
		}
		
		Debug.Log("GameManager::Start() - load facebook share info : " + postfix);
		// Queued download of the share-info JSON from the FTP root; the caching key is built from
		// the same postfix, e.g. "fs-dev" for a developer build.
		AndroidManager.Instance.simplewebclient.Enq(SimpleWebClient.Element.Create()
		                                            .SetURL(string.Format("{0}/{1}/globalinfo/fs{2}.txt",GlobalDefine._szFtpUrl, _assetbudnleType, postfix))
		                                            .CachingKey("fs" + postfix)
		                                            .SetCallback((result2, response2) =>
		                                             {
			// shareinfoarray is set only on success with a non-null JSON array; on any failure it
			// keeps its previous value, which is null on first launch.
			if(result2 == SimpleWebClient.RESULT.SUCCESS)
			{
				if(response2 == null)
				{
					Debug.Log("GameManager::Start() fs" + postfix + " : response2 is null");
				}
				else if(response2.AsArray == null)
				{
					Debug.Log("GameManager::Start() fs" + postfix + " : response2.AsArray is null");
				}
				else
				{
					Debug.Log("GameManager::Start() fs" + postfix + " : response2.AsArray is not null");
					
					GameManager.Instance.shareinfoarray = response2.AsArray;
				}
			}
			else
			{
				Debug.Log("Cannot load facebook share info");
			}
			
			// FB Share Key를 Deep Link로 부터 받아서 처리하기 위함
			if ( FB.IsInitialized && N_GData.instance.isFacebookInited )
			{
				// Runs after the download attempt whether it succeeded or not. Deep-link parsing
				// needs shareinfoarray, so after a failed first download it finds the array null
				// and does nothing. If Facebook is not initialized at this point, the link is not
				// parsed from here.
				SetFBShareKeyByDeepLink();
			}
		}));
	}
	
	/// <summary>
	/// Asks the Facebook SDK for the link that opened the app. In the callback it extracts either a
	/// share key into AndroidManager.strFBShareKey or a reward tuple into
	/// AndroidManager.rewardInfo. It tries three layouts in order, each only if the previous one
	/// found nothing: path segments split on '/', a plain query after '?', and a percent-encoded
	/// query after %3F. A stored "rewardKey" preference stops all processing.
	/// </summary>
	private void SetFBShareKeyByDeepLink()
	{
		// Deep Link로 앱을 실행한 것인지 알아보고 값을 가져옴
		FB.GetAppLink(
			delegate(IAppLinkResult result)
			{
			if (PlayerPrefs.HasKey("rewardKey")) 
			{
				return;
			}

			// Requires both a nonempty raw result and the downloaded share info, because the key
			// list for the path pass comes from that array.
			if(!string.IsNullOrEmpty(result.RawResult) && GameManager.Instance.shareinfoarray != null)
			{			
				Debug.Log("raw = " + result.RawResult + " url = " + result.Url + " TargetUrl = " + result.TargetUrl);

				string shareKey = null;

					// Url is preferred over TargetUrl; if both are empty, the link is ignored.
					if (!string.IsNullOrEmpty(result.Url)) {
							shareKey = result.Url;
					} else if (!string.IsNullOrEmpty(result.TargetUrl)) {
							shareKey = result.TargetUrl;
					}
					
				if(string.IsNullOrEmpty(shareKey))
					return;

				string[] splitUrl = shareKey.Split('/');

				bool findShareKey = false;
				// reward_no -1 and reward_type byte.MaxValue mark a value as not parsed, so a link
				// that really carries reward type 255 is treated as having none.
				int reward_no = -1;
				byte reward_type = byte.MaxValue;
				JSONArray key = null;

				// shareinfo parsing
				foreach (JSONNode node in GameManager.Instance.shareinfoarray)
				{
					// Takes the "key" array of a "share" entry. There is no break, so if several
					// entries have type "share", the last one wins. Keys are compared against
					// lowercased segments and therefore match only if they are stored in
					// lowercase.
					if("share".CompareTo(node["type"].Value) == 0)
					{
						key = node["key"].AsArray;
					}
				}

				// Path pass. Example: a URL ending in /Reward/7/2/abc/def gives reward_no 7, type
				// 2, key "abc" and auth key "def". A segment starting with "Reward" needs four
				// more segments after it; with fewer, it is handled like any other segment. A
				// parse failure breaks out of the whole loop and leaves findShareKey false for the
				// query passes.
				for(int i=0; i<splitUrl.Length && !findShareKey; ++i)
				{
					if(splitUrl[i].StartsWith("Reward") && i + 4 < splitUrl.Length)
					{
						if(!int.TryParse(splitUrl[i+1], out reward_no))
						{
							Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - RewardNo");
							break;
						}

						if(!byte.TryParse(splitUrl[i+2], out reward_type))
						{
							Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - RewardType");
							break;
						}

						if(string.IsNullOrEmpty(splitUrl[i+3]))
						{
							Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - RewardKey");
							break;
						}

						if(string.IsNullOrEmpty(splitUrl[i+4]))
						{
							Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - RewardAuthKey");
							break;
						}

						AndroidManager.Instance.rewardInfo = new AndroidManager.REWARD_INFO(reward_no, reward_type, splitUrl[i+3], splitUrl[i+4]);
						
						findShareKey = true;
					}
					else
					{
						// Any segment containing a configured key makes the last path segment the
						// share key; StartsWith is already covered by Contains. This happens only
						// if the matching segment is not itself the last one. Example: with key
						// "share", /app/share/XYZ gives "XYZ".
						foreach(JSONNode target in key)
						{
							if(target != null && !string.IsNullOrEmpty(target.Value))
							{
								if(splitUrl[i].ToLower().StartsWith(target.Value) || splitUrl[i].ToLower().Contains(target.Value))
								{
									if(i+1 < splitUrl.Length)
									{
										AndroidManager.Instance.strFBShareKey = splitUrl[splitUrl.Length - 1];
										Debug.Log(string.Format("FB.GetAppLink:{0} ShareKey:{1}",result.RawResult, AndroidManager.Instance.strFBShareKey));
										findShareKey = true;
										break;
									}
								}
							}
						}
					}
				}

				// Plain query pass. Example:
				// ?reward_no=3&reward_type=1&reward_key=k&reward_auth_key=a builds a reward tuple,
				// and ?share_key=abc or ?abc sets the share key "abc". A share_key= token does not
				// stop the loop, so a later bare token can overwrite it. A bare token without '='
				// stops at once, and so does a reward value that fails to parse. Unknown
				// parameters are skipped.
				if(!findShareKey)
				{
					reward_no = -1;
					reward_type = byte.MaxValue;
					string reward_key = null;
					string reward_auth_key = null;

					string[] params_array = shareKey.Split(new string[]{ "?" }, StringSplitOptions.None);

					if(params_array.Length > 1)
					{
						string[] params_array2 = params_array[1].Split(new string[]{ "&" }, StringSplitOptions.None);

						if(params_array2.Length > 0)
						{
							foreach(var one in params_array2)
							{
								// for secure send
								if(one.StartsWith("share_key="))
								{
									AndroidManager.Instance.strFBShareKey = one.Replace("share_key=", string.Empty);
									findShareKey = true;
								}
								else if(!one.Contains("="))
								{
									AndroidManager.Instance.strFBShareKey = one;
									findShareKey = true;
									break;
								}
								else if(one.StartsWith("reward_no="))
								{
									if(!int.TryParse(one.Replace("reward_no=", string.Empty), out reward_no))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_no");
										break;
									}
								}
								else if(one.StartsWith("reward_type="))
								{
									if(!byte.TryParse(one.Replace("reward_type=", string.Empty), out reward_type))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_type");
										break;
									}
								}
								else if(one.StartsWith("reward_key="))
								{
									reward_key = one.Replace("reward_key=", string.Empty);
									
									if(string.IsNullOrEmpty(reward_key))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_key");
										break;
									}
								}
								else if(one.StartsWith("reward_auth_key="))
								{
									reward_auth_key = one.Replace("reward_auth_key=", string.Empty);

									if(string.IsNullOrEmpty(reward_auth_key))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_auth_key");
										break;
									}
								}
							}

							// A reward tuple is built only when no share key was found and all
							// four reward parts are valid, so a share key in the same query takes
							// precedence over reward parameters.
							if(!findShareKey && reward_no >= 0 && reward_type != byte.MaxValue && !string.IsNullOrEmpty(reward_key) && !string.IsNullOrEmpty(reward_auth_key))
							{
								AndroidManager.Instance.rewardInfo = new AndroidManager.REWARD_INFO(reward_no, reward_type, reward_key, reward_auth_key);
								findShareKey = true;
							}
						}
						else
						{
							// old(not secure)
							AndroidManager.Instance.strFBShareKey = params_array[1];
							findShareKey = true;
						}
					}
				}

				// Encoded pass: %3F, %26 and %3D are the percent-encodings of '?', '&' and '='.
				// Tokens may use either the encoded or the plain '='. Unlike the plain pass, a
				// reward parse failure only logs and scanning continues, while a share_key%3D
				// token stops at once.
				if(!findShareKey)
				{
					reward_no = -1;
					reward_type = byte.MaxValue;
					string reward_key = null;
					string reward_auth_key = null;
					
					// for secure send
					string[] params_array = shareKey.Split(new string[]{"%3F"}, StringSplitOptions.None);

					if(params_array.Length > 1)
					{
						string[] params_array2 = params_array[1].Split(new string[]{ "%26" }, StringSplitOptions.None);
						
						if(params_array2.Length > 0)
						{
							foreach(var one in params_array2)
							{
								if(one.StartsWith("share_key%3D"))
								{
									AndroidManager.Instance.strFBShareKey = one.Replace("share_key%3D", string.Empty);
									findShareKey = true;
									break;
								}
								
								// for debug
								if(one.StartsWith("share_key="))
								{
									// This check is a separate if from the encoded share_key check
									// above, so a plain share_key= token sets the key and skips
									// the else-if chain below without stopping the loop.
									AndroidManager.Instance.strFBShareKey = one.Replace("share_key=", string.Empty);
									findShareKey = true;
								}
								else if(!one.Contains("=") && !one.Contains("%3D"))
								{
									// A token with neither '=' nor %3D is taken as the share key
									// by itself.
									AndroidManager.Instance.strFBShareKey = one;
									findShareKey = true;
									break;
								}
								else if(one.StartsWith("reward_no%3D"))
								{
									if(!int.TryParse(one.Replace("reward_no%3D", string.Empty), out reward_no))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_no");
									}
								}
								else if(one.StartsWith("reward_type%3D"))
								{
									if(!byte.TryParse(one.Replace("reward_type%3D", string.Empty), out reward_type))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_type");
									}
								}
								else if(one.StartsWith("reward_key%3D"))
								{
									reward_key = one.Replace("reward_key%3D", string.Empty);
									
									if(string.IsNullOrEmpty(reward_key))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_key");
									}
								}
								else if(one.StartsWith("reward_auth_key%3D"))
								{
									reward_auth_key = one.Replace("reward_auth_key%3D", string.Empty);
									
									if(string.IsNullOrEmpty(reward_auth_key))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_auth_key");
									}
								}
								else if(one.StartsWith("reward_no="))
								{
									if(!int.TryParse(one.Replace("reward_no=", string.Empty), out reward_no))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_no");
									}
								}
								else if(one.StartsWith("reward_type="))
								{
									if(!byte.TryParse(one.Replace("reward_type=", string.Empty), out reward_type))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_type");
									}
								}
								else if(one.StartsWith("reward_key="))
								{
									reward_key = one.Replace("reward_key=", string.Empty);
									
									if(string.IsNullOrEmpty(reward_key))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_key");
									}
								}
								else if(one.StartsWith("reward_auth_key="))
								{
									reward_auth_key = one.Replace("reward_auth_key=", string.Empty);
									
									if(string.IsNullOrEmpty(reward_auth_key))
									{
										Debug.Log("cannot parse ButtonFunction::SetFBShareKeyByDeepLink() - reward_auth_key");
									}
								}
							}
							
							if(!findShareKey && reward_no >= 0 && reward_type != byte.MaxValue && !string.IsNullOrEmpty(reward_key) && !string.IsNullOrEmpty(reward_auth_key))
							{
								AndroidManager.Instance.rewardInfo = new AndroidManager.REWARD_INFO(reward_no, reward_type, reward_key, reward_auth_key);
								findShareKey = true;
							}
						}
						else
						{
							// old(not secure)
							AndroidManager.Instance.strFBShareKey = params_array[1];
							findShareKey = true;
						}
					}
					
					// These logs run only when the encoded pass is reached. Nothing in this method
					// clears strFBShareKey or rewardInfo, so the logs can also report values left
					// there earlier.
					if(!string.IsNullOrEmpty(AndroidManager.Instance.strFBShareKey))
					{
						Debug.Log(string.Format("FB.GetDeepLink:{0} ShareKey:{1}", result.RawResult, AndroidManager.Instance.strFBShareKey));
					}
					
					if(AndroidManager.Instance.rewardInfo != null)
					{
						Debug.Log(string.Format("FB.GetDeepLink:{0} RewardKey:{1}", result.RawResult, AndroidManager.Instance.rewardInfo.rewardKey));
					}
				}
			}
			else
			{
				Debug.Log(string.Format("cannot get share key (FB.GetAppLink) !!!! " + result.Error) );
			}
		});
	}
	
	/// <summary>
	/// Builds _arrFlag from "XX, n" entries: Split(',') gives "XX" and " n", and int.Parse accepts
	/// the leading space. Dictionary.Add throws on a repeated code, so each code must appear once.
	/// Ids may repeat; for example, several codes map to 76.
	/// </summary>
	void InitFlag()
	{	
		string[] flag_arr =
		{
			"KR, 1", "US, 235", "AF, 2", "AX, 3", "AL, 4", "DZ, 5", "AS, 6", "AD, 7",
			"AO, 8", "AI, 9", "AQ, 0", "AG, 10", "AR, 11", "AM, 12", "AU, 14", "AT, 15",
			"AZ, 16", "BS, 17", "BH, 18", "BD, 19", "BB, 20", "BY, 21", "BE, 22", "BZ, 23",
			"BJ, 24", "BM, 25", "BT, 26", "BO, 27", "BQ, 155", "BA, 29", "BW, 30",
			"BV, 31", "BR, 32", "IO, 33", "BN, 34", "BG, 35", "BF, 36", "BI, 37", "KH, 38",
			"CM, 39", "CA, 40", "CV, 41", "KY, 42", "CF, 43", "TD, 44", "CL, 45", "CX, 47",
			"CC, 48", "CO, 49", "KM, 50", "CG, 51", "CD, 60", "CK, 52", "CR, 53", "CI, 54",
			"HR, 55", "CU, 56", "CW, 57", "CY, 58", "CZ, 59", "DK, 61", "DJ, 62", "DM, 63",
			"DO, 64", "EC, 65", "EG, 66", "SV, 67", "GQ, 68", "ER, 69", "EE, 70", "ET, 71",
			"FK, 72", "FO, 73", "FJ, 74", "FI, 75", "FR, 76", "GF, 76", "PF, 249", "TF, 250",
			"GA, 80", "GM, 81", "GE, 82", "DE, 83", "GH, 84", "GI, 85", "GR, 86", "GL, 87",
			"GD, 88", "GP, 79", "GU, 90", "GT, 91", "GG, 92", "GN, 93", "GW, 94", "GY, 95",
			"HT, 96", "HM, 97", "VA, 98", "HN, 99", "HK, 100", "HU, 101", "IS, 102",
			"IN, 103", "ID, 104", "IR, 105", "IQ, 106", "IE, 107", "IM, 108", "IL, 109",
			"IT, 110", "JM, 111", "JP, 112", "JE, 113", "JO, 114", "KZ, 115", "KE, 116",
			"KI, 117", "KP, 164", "KW, 118", "KG, 119", "LA, 120", "LV, 121", "ZM, 247",
			"ZW, 248", "CN, 46", "LB, 122", "LS, 123", "LR, 124", "LY, 132", "LI, 126",
			"LT, 127", "LU, 128", "MO, 129", "MK, 130", "MG, 131", "MW, 251", "MY, 133",
			"MV, 134", "ML, 135", "MT, 136", "MH, 137", "MQ, 76", "MR, 139", "MU, 140",
			"YT, 76", "MX, 142", "FM, 143", "MD, 144", "MC, 145", "MN, 146", "ME, 147",
			"MS, 148", "MA, 149", "MZ, 150", "MM, 151", "NA, 152", "NR, 153", "NP, 154", 
			"NL, 155", "NC, 156", "NZ, 157", "NI, 158", "NE, 159", "NG, 160", "NU, 161", 
			"NF, 162", "MP, 163", "NO, 165", "OM, 166", "PK, 167", "PW, 168", "PS, 0", 
			"PA, 170", "PG, 171", "PY, 172", "PE, 252", "PH, 174", "PN, 206", "PL, 176", 
			"PT, 177", "PR, 178", "QA, 179", "RE, 76", "RO, 181", "RU, 182", "RW, 183", 
			"BL, 76", "SH, 229", "KN, 186", "LC, 187", "MF, 76", "PM, 76", "VC, 190",
			"WS, 191", "SM, 192", "ST, 193", "SA, 194", "SN, 195", "RS, 196", "SC, 197",
			"SL, 198", "SG, 199", "SX, 200", "SK, 201", "SI, 202", "SB, 203", "SO, 204",
			"ZA, 205", "GS, 206", "SS, 253", "ES, 208", "LK, 209", "SD, 210", "SR, 211",
			"SJ, 165", "SZ, 213", "SE, 214", "CH, 215", "SY, 216", "TW, 217", "TJ, 218",
			"TZ, 219", "TH, 220", "TL, 254", "TG, 222", "TK, 255", "TO, 224", "TT, 225",
			"TN, 226", "TR, 227", "TM, 228", "TC, 229", "TV, 230", "UG, 231", "UA, 232",
			"AE, 233", "GB, 234", "UM, 235", "UY, 237", "UZ, 238", "VU, 239", "VE, 240",
			"VN, 241", "VG, 256", "VI, 257", "WF, 76", "EH, 0", "YE, 246"
		};
		_arrFlag = new Dictionary<string, int>();
		foreach (string s in flag_arr)
		{
			string[] ss = s.Split(',');
			_arrFlag.Add( ss[0], int.Parse(ss[1]) );
		}
	}

	/// <summary>
	/// Uses only the first two characters, so "KR-x" and "KR" both give "nation_1". The match is
	/// case-sensitive, so "kr" gives null. A code shorter than two characters, or null, throws.
	/// Unknown codes return null.
	/// </summary>
	public string GetFlag(string code)
	{
		if (_arrFlag == null)
			InitFlag();
		
		code = code.Substring(0, 2);
		
		if (_arrFlag.ContainsKey( code ))
		{
			string retValue = string.Format( "nation_{0}", _arrFlag[code] );
			return retValue;
		}
		else	
		{
			return null;
		}
	}

	/// <summary>
	/// Truncates to whole seconds and prints minutes and seconds with two digits each: 125.7f gives
	/// "02:05", and 3725f gives "62:05", because minutes are not wrapped into hours.
	/// </summary>
	public string ToStringTime(float fTime)
	{
		string szTime;
		uint dwTime = (uint)fTime;
		
		uint min = dwTime / 60;
		uint sec = dwTime % 60;
		szTime = string.Format( "{0:00}:{1:00}", min, sec );

		return szTime;
	}

	/// <summary>
	/// Replaces each |n| segment with n thousand in short money form. Example: "Win |500| now"
	/// becomes 500 * 1000 = 500000, ToStringMoney with NODALAR turns that into "500K", and the
	/// result is "Win 500K now". An empty "||" pair is left as it is. An unmatched '|' logs an
	/// error and stops, leaving the rest unchanged. A non-numeric segment makes long.Parse throw.
	/// </summary>
	public string ToStringTournament (string strTournamentName)
	{
		string strRetValue = strTournamentName;
		int index = 0;
		while ( ( index = strRetValue.IndexOf( '|', index ) ) != -1 )
		{
			int next = strRetValue.IndexOf( '|', index + 1 );
			Debug.Log( "ToStringTournament Start:" + index + " End:" + next );
			if ( next == -1 )
			{
				Debug.LogError( "Error ToStringTournamentName '|' " );
				break;
			}
			
			string strTmp1 = strRetValue.Substring( index + 1, next - index - 1 );
			if ( strTmp1.Length > 0 )
			{
				strTmp1 = ToStringMoney( long.Parse( strTmp1 ) * 1000, eMoneyPrintType.MONEY_TYPE_NODALAR );
		
				string strTmp2 = strRetValue.Substring( index, next - index + 1 );
				Debug.Log( "ToStringTournament strTmp2:" + strTmp2 + " strTmp1:" + strTmp1 );
				// Replace swaps every occurrence of the same |n| text at once, not only the one
				// found at index.
				strRetValue = strRetValue.Replace( strTmp2, strTmp1 );
				Debug.Log( "ToStringTournament Name:" + strRetValue );
			}
		
			index = next + 1;
		}
		
		return strRetValue;
	}
	
	/// <summary>
	/// N0 and the comma in custom formats use the current culture's group separator. Integer
	/// branches truncate, so 1,999,999 in TABLE gives "1M". Float branches divide by a float and
	/// keep up to two decimals.
	/// </summary>
	public string ToStringMoney (long lMoney, eMoneyPrintType eType = eMoneyPrintType.MONEY_TYPE_NORMAL)
	{
		string szMoney;
		// Full amount with grouping, e.g. 1234567 gives "$ 1,234,567".
		if ( eType == eMoneyPrintType.MONEY_TYPE_NORMAL )
		{
			szMoney = string.Format( "$ {0:N0}", lMoney );
		}
		else if ( eType == eMoneyPrintType.MONEY_TYPE_SHORT )
		{
			// SHORT switches unit only at 100 times that unit: 150,000 gives "$ 150K", 99,999
			// stays "$ 99,999", and 150,000,000 gives "$ 150M".
			if ( lMoney >= 100000000000L )
			{
				szMoney = string.Format( "$ {0:N0}B", lMoney / 1000000000 );
			}
			else if ( lMoney >= 100000000L )
			{
				szMoney = string.Format( "$ {0:N0}M", lMoney / 1000000 );
			}
			else if ( lMoney >= 100000L )
			{
				szMoney = string.Format( "$ {0:N0}K", lMoney / 1000 );
			}
			else
			{
				szMoney = string.Format( "$ {0:N0}", lMoney );
			}
		}
		else if ( eType == eMoneyPrintType.MONEY_TYPE_JACKPOT )
		{
			// JACKPOT switches at ten times the unit, so the scaled value is at least 10:
			// 12,345,678 / 1e6 = 12.345678 gives "$ 12.35M".
			if ( lMoney >= 10000000000L )
			{
				szMoney = string.Format( "$ {0:0,0.##}B", lMoney / 1000000000f );
			}
			else if ( lMoney >= 10000000L )
			{
				szMoney = string.Format( "$ {0:0,0.##}M", lMoney / 1000000f );
			}
			else if ( lMoney >= 10000L )
			{
				szMoney = string.Format( "$ {0:0,0.##}K", lMoney / 1000f );
			}
			else
			{
				szMoney = string.Format( "$ {0:0,0.##}", lMoney );
			}
		}
		else if ( eType == eMoneyPrintType.MONEY_TYPE_BONUS )
		{
		
			// BONUS and FLOAT produce identical text: 1,500,000 gives "$1.5M", and 999 gives
			// "$999".
			if ( lMoney >= 1000000000L )
			{
				szMoney = string.Format( "${0:0.##}B", lMoney / 1000000000f);
			}
			else if ( lMoney >= 1000000L )
			{
				szMoney = string.Format( "${0:0.##}M", lMoney / 1000000f );
			}
			else if ( lMoney >= 1000L )
			{
				szMoney = string.Format( "${0:0.##}K", lMoney / 1000f );
			}
			else
			{
				szMoney = string.Format( "${0:0}", lMoney );
			}
		}
		else if ( eType == eMoneyPrintType.MONEY_TYPE_TABLE )
		{
			// Same output as the final branch: 2,500 gives "2K", because the division is integral.
			if ( lMoney >= 1000000000L )
			{
				szMoney = string.Format( "{0:N0}B", lMoney / 1000000000 );
			}
			else if ( lMoney >= 1000000L )
			{
				szMoney = string.Format( "{0:N0}M", lMoney / 1000000 );
			}
			else if ( lMoney >= 1000L )
			{
				szMoney = string.Format( "{0:N0}K", lMoney / 1000 );
			}
			else
			{
				szMoney = string.Format( "{0:N0}", lMoney );
			}
		}
		else if ( eType == eMoneyPrintType.MONEY_TYPE_NODALAR_FLOAT )
		{
			// Like FLOAT but without the dollar sign: 2,500 gives "2.5K".
			if ( lMoney >= 1000000000L )
			{
				szMoney = string.Format( "{0:0.##}B", lMoney / 1000000000f );
			}
			else if ( lMoney >= 1000000L )
			{
				szMoney = string.Format( "{0:0.##}M", lMoney / 1000000f );
			}
			else if ( lMoney >= 1000L )
			{
				szMoney = string.Format( "{0:0.##}K", lMoney / 1000f );
			}
			else
			{
				szMoney = string.Format( "{0:0}", lMoney );
			}
		}
		else if ( eType == eMoneyPrintType.MONEY_TYPE_FLOAT )
		{
			if ( lMoney >= 1000000000L )
			{
				szMoney = string.Format( "${0:0.##}B", lMoney / 1000000000f);
			}
			else if ( lMoney >= 1000000L )
			{
				szMoney = string.Format( "${0:0.##}M", lMoney / 1000000f );
			}
			else if ( lMoney >= 1000L )
			{
				szMoney = string.Format( "${0:0.##}K", lMoney / 1000f );
			}
			else
			{
				szMoney = string.Format( "${0:0}", lMoney );
			}
		}
		else if ( eType == eMoneyPrintType.MONEY_TYPE_MONEY )
		{
			// Grouped digits with no sign or unit, e.g. 1234567 gives "1,234,567".
			szMoney = string.Format( "{0:N0}", lMoney );
		}
		else
		{
			// Reached by MONEY_TYPE_NODALAR and by any other value without its own branch.
			if ( lMoney >= 1000000000L )
			{
				szMoney = string.Format( "{0:N0}B", lMoney / 1000000000 );
			}
			else if ( lMoney >= 1000000L )
			{
				szMoney = string.Format( "{0:N0}M", lMoney / 1000000 );
			}
			else if ( lMoney >= 1000L )
			{
				szMoney = string.Format( "{0:N0}K", lMoney / 1000 );
			}
			else
			{
				szMoney = string.Format( "{0:N0}", lMoney );
			}
		}
		return szMoney;
	}
	void cutPrimeNumber( string primeNumber)
	{
	}
	
	/// <summary>
	/// Values are in thousandths of an FP: 1,500 gives "1.5 FP". From 1,000,000 up the division is
	/// integral, so 1,234,567 gives "1,234 FP".
	/// </summary>
	public string ToStringFPPoint( long lFPPoint )
	{
		string szFPPoint;
		
		if ( lFPPoint >= 1000000 )
		{
			szFPPoint = string.Format( "{0:N0} FP", lFPPoint / 1000 );
		}
		else
		{
			szFPPoint = string.Format( "{0:0.##} FP", lFPPoint / 1000f );
		}
		
		return szFPPoint;
	}

	/// <summary>
	/// Maps one exact code to its hand text from StringPack. Combined bits or any unlisted value,
	/// such as 4 or 2049, give an empty string.
	/// </summary>
	public string GetStringJokbo( uint dwPHHandHi )
	{
		string strJokbo = string.Empty;
		switch (dwPHHandHi) {
			case 2048:
				strJokbo = StringPack.STRING_PKHAND_ROYALFLUSH;
				break;
			case 1024:
				strJokbo = StringPack.STRING_PKHAND_STRAIGHTFLUSH;
				break;
			case 512:
				strJokbo = StringPack.STRING_PKHAND_FOURCARD;
				break;
			case 256:
				strJokbo = StringPack.STRING_PKHAND_FULLHOUSE;
				break;
			case 128:
				strJokbo = StringPack.STRING_PKHAND_FLUSH;
				break;
			case 64:
				strJokbo = StringPack.STRING_PKHAND_STRAIGHT;
				break;
			case 32:
				strJokbo = StringPack.STRING_PKHAND_THREECARD;
				break;
			case 16:
				strJokbo = StringPack.STRING_PKHAND_TWOPAIR;
				break;
			case 8:
				strJokbo = StringPack.STRING_PKHAND_ONEPAIR;
				break;
			case 0:
				strJokbo = StringPack.STRING_PKHAND_NONE;
				break;
		}
		
		return strJokbo;
	}
	
	/// <summary>
	/// Builds a memo API URL under GlobalDefine._szApiUrl by appending str as the rest of the query
	/// after the endpoint's fixed parameters. str must therefore already be in
	/// key=value&amp;key=value form, with values escaped by the caller. An unknown type yields an
	/// empty string.
	/// </summary>
	public string GetWebUrl( eWebReqAddressType type, string str )
	{
		string szBaseUrl = string.Format( "{0}/casino/memo/", GlobalDefine._szApiUrl );
		string szUrl = string.Empty;
		switch (type)
		{
			case eWebReqAddressType.eWebReqAddressType_GetMemoListCall:
				szUrl = string.Format( "{0}getMemoListCall.asp?transType=R&curPage=1&pageSize=20&{1}"
					, szBaseUrl, str );
				break;
			case eWebReqAddressType.eWebReqAddressType_GetMemoContentCall:
				szUrl = string.Format( "{0}getMemoContentsCall.asp?transType=R&{1}", szBaseUrl, str );
				break;
			case eWebReqAddressType.eWebReqAddressType_SetMemoPreventCall:
				szUrl = string.Format( "{0}setMemoPreventCall.asp?preventType=0&{1}", szBaseUrl, str );
				break;
			case eWebReqAddressType.eWebReqAddressType_SetMemoRemoveCall:
				szUrl = string.Format( "{0}setMemoRemoveCall.asp?transType=R&{1}", szBaseUrl, str );
				break;
			case eWebReqAddressType.eWebReqAddressType_SendMemoCall:
				szUrl = string.Format( "{0}sendMemoCall.asp?{1}", szBaseUrl, str );
				break;
		}
		
		return szUrl;
	}

	public void AddSendInvite( string str )
	{
		_arrFBSendInvite.Add( str );
	}
	
	/// <summary>
	/// Linear search with ordinal, case-sensitive equality; a null str does not match any non-null
	/// entry.
	/// </summary>
	public bool IsFindSendInvite( string str )
	{
		foreach( string s in _arrFBSendInvite )
		{
			if( s.Equals(str) )
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Exact, case-sensitive match against the chat tokens. Returns the animation at the same
	/// index, or an empty string when nothing matches.
	/// </summary>
	public string GetEmoticonAnimationName( string msg )
	{
		int iCount = msg.Length;

		for ( int i = 0; i < _arrEmoticonMsg.Length ; ++i )
		{
			if ( msg.Equals( _arrEmoticonMsg[i] ) 
				&& !string.IsNullOrEmpty(_arrEmoticonAnimationName[i])
				 )
				return _arrEmoticonAnimationName[i];
		}

		return string.Empty;
	}

	/// <summary>
	/// Matches the message as MPBT_MSG's reader gives it (its trailing null already trimmed).
	/// </summary>
	public int GetEmoticonName( string msg )
	{
		for ( int i = 0; i < _arrEmoticonMsg.Length ; ++i )
		{
			if ( msg.Equals( _arrEmoticonMsg[i] ) )
				return i;
		}
		return -1;
	}
	
	/// <summary>
	/// Inverse of GetEmoticonName: indexes 0 to 15 give the token, and anything else gives null.
	/// </summary>
	public string GetEmoticonMsg( int iNum )
	{
		if ( iNum >= 0 && iNum < _arrEmoticonMsg.Length )
			return _arrEmoticonMsg[iNum];
		
		return null;
	}
	
	/// <summary>
	/// Popups and share values saved by the OnFacebookFeed overloads, so that the asynchronous
	/// callbacks and webCallBack can read them after the post returns.
	/// </summary>
	private N_UserLevelUpPop userLvPop;
	private CPopupBigwin cpopupBigwin;
	private ushort shareType;
	/// <summary>
	/// Set to 0 when a level-up post starts and to 1 when a big-win post starts; webCallBack uses
	/// it to choose the share key and type.
	/// </summary>
	private int sharePopType;

	/// <summary>
	/// Downloaded in Start. Each entry has a "type" plus fields such as "img", "bl" and "key" that
	/// the share and deep-link methods read.
	/// </summary>
	public JSONArray shareinfoarray;
	protected Texture2D lastResponseTexture;
	/// <summary>
	/// Set by FacebookPublishShare and read when the /FacebookShare request body is built.
	/// </summary>
	private string shareKey;	
	
	string pShareKey = string.Empty;
	protected string lastResponse = string.Empty;
	/// <summary>
	/// Checked only for "/picture" by the photo callbacks; while it is empty, they take the
	/// raw-result branch.
	/// </summary>
	public string ApiQuery = string.Empty;
	
	static FacebookDelegate<IAppLinkResult> dlb;
	

	
	/// <summary>
	/// Builds a feed post for a level-up from the "levelup" share-info entry and posts it. Returns
	/// without posting if share info is not loaded or has no such entry. The post goes out directly
	/// when the current token already has publish_actions. Otherwise the SDK asks for that
	/// permission and posts only if the granted token includes it. CallbackForLevelUp handles the
	/// result either way.
	/// </summary>
	public void OnFacebookFeed(N_UserLevelUpPop popup)
	{
		sharePopType = 0;

		#region 1. Share Image
		string caption 		= string.Empty;
		string description 	= string.Empty;
		string picture 		= string.Empty;
		string name 		= string.Empty;
		string actionname 	= string.Empty;
		string actionvalue 	= string.Empty;
		string code 		= "eng";
		// The language type picks the image folder: 2 and 4 give "chn", 7 gives "jpn", and
		// everything else, including 3, gives "eng".
		switch (ClientInfo.Instance._nLangType) {
			case 2:
			case 4:
				code = "chn";
				break;
			case 3:
				code = "eng";
				break;
			case 7:
				code = "jpn";
				break;
		}

		// Kept so CallbackForLevelUp and webCallBack can ask it for the share key after the post
		// returns.
		userLvPop = popup;
		var data = new Dictionary<string, string>();
		JSONClass obj = new JSONClass();
		string link = string.Empty;
		JSONNode node = null;

		if(shareinfoarray != null)
		{
			foreach (JSONNode json in shareinfoarray)
			{
				if("levelup".CompareTo(json["type"].Value) == 0)
				{
					node = json;
					break;
				}
			}
			
			if(node == null)
			{
				Debug.Log("GameManager::OnFacebookFeed(CPopupBigwin, JSONArray) - shareinfo levelup was not found");
				return;
			}
		}
		else
		{
			Debug.Log("GameManager::OnFacebookFeed(CPopupBigwin, JSONArray) - shareinfoarray was not found");
			return;
		}

		// The picture path combines the CDN root, the language folder and the entry's "img" name;
		// the "bl" value is used as the link unchanged.
		picture = string.Format( "{0}/images/event/OpenEvent/{1}/{2}.png", GlobalDefine._szCDNUrl, code, node["img"].Value );
		link 	= node["bl"].Value;
		
		actionname = "levelup";
		caption = StringPack.STRING_LEVEL_UP;
		
		description = string.Format( StringPack.STRING_LEVEL_UP_SHARE_MESSAGE, GlobalData.g_bLevel );
		actionvalue = "level";
		
		name = "reach";

		data["message"] = " ";
		data["application"] = "fullhouse casino";
		data["caption"] = StringPack.STRING_FULL_HOUSE_CASINO;
		data["description"] = description;
		data["link"] = link;
		data["name"] = caption;
		data["picture"] = picture;
		#endregion

		bool hasPublishActionPermission = false;
		// Reads the current access token's permissions, so a Facebook login must already exist
		// when this runs.
		foreach (string permission in AccessToken.CurrentAccessToken.Permissions) {
			if( permission.Equals( "publish_actions" ) )
			{
				hasPublishActionPermission = true;
			}
		}
		
		// permission 있을 경우 바로 페이스북에 팝업, bigwin 공유 링크 post
		if ( hasPublishActionPermission )
		{
			FB.API("me/feed", HttpMethod.POST, CallbackForLevelUp, data);
		}
		// permission 없을 경우 로그인할때 Post Action permission을 준다. 
		else
		{
			FB.LogInWithPublishPermissions(new string[]{"publish_actions"}, delegate(ILoginResult result)
			{ 
				foreach (string permission in result.AccessToken.Permissions) {
					if( permission.Equals( "publish_actions" ) )
					{
						FB.API("me/feed", HttpMethod.POST, CallbackForLevelUp, data);
						break;
					}
				}
			});
		}
	}

	/// <summary>
	/// On a successful, uncancelled post, queues /GameShareReward with the level-up popup's share
	/// key; errors and cancellations only log. The body lambda runs when the queue builds the
	/// request, so it reads the login globals and userLvPop at that point, not at enqueue time.
	/// Without a user number or login token, it returns false and adds nothing.
	/// </summary>
	private void CallbackForLevelUp(IGraphResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else
		{
			lastResponse = "Success Response:\n" + result.RawResult;
			Debug.Log( lastResponse );
		    
			JSONNode jsonRet = JSON.Parse(result.RawResult);
			
			if (!result.Cancelled)
			{
				int etype = 1;

				// etype is fixed at 1 here, the same type webCallBack sends for level-up shares.
				AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
				                                       .SetController("/GameShareReward")
				                                       .SetParam(new MGASClient.MGASSetParam((el) => {
					if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					{
						return false;
					}
					
					el.AddBodyParam("usn", GlobalData.g_iUSN)
					.AddBodyParam("login_token", GlobalData.g_strLoginToken)
					.AddBodyParam("share_type", etype)
					.AddBodyParam("auth_key", userLvPop.GetShareKey());
					
					return true;
				}))
				.SetCallback(new MGASClient.MGASCallback(ApiGameShareRewardCallback)));
				return;
			}
		}
		
		Debug.Log("Facebook Feed Test________________________________________________" + lastResponse);
	}
	
	/// <summary>
	/// Same flow as the level-up overload, for big-win, mega, ultra and jackpot popups, with
	/// CpopBigWinFBCallback2 handling the post. The popup's share key and type are copied to fields
	/// first, so they are still available for the reward request.
	/// </summary>
	public void OnFacebookFeed(CPopupBigwin popup)
	{
		sharePopType = 1;

		#region 1. Share Image
		string caption 		= string.Empty;
		string description 	= string.Empty;
		string picture 		= string.Empty;
		string name 		= string.Empty;
		string actionname 	= string.Empty;
		string actionvalue 	= string.Empty;
		string code 		= "eng";
		// Differs from the level-up mapping: here language type 3 selects "tha".
		switch (ClientInfo.Instance._nLangType) {
			case 2:
			case 4:
				code = "chn";
				break;
			case 3:
				code = "tha";
				break;
			case 7:
				code = "jpn";
				break;
		}

		cpopupBigwin = popup;
		pShareKey = popup.szShareKey;
		shareType = popup.shareType;
		string popupImageName = string.Empty;
		var data = new Dictionary<string, string>();
		JSONClass obj = new JSONClass();
		string link = string.Empty;
		JSONNode node = null;

		string jsontype = string.Empty;
		
		// Picks the share-info entry by bit priority: 16384 first, then 32768, then any of 2, 256,
		// 512, 1024 or 2048. Example: type 6 (bits 4 and 2) picks "jackpot". Type 4 alone matches
		// none of these, and the method returns without posting.
		if((popup.GetShareType() & 16384) > 0) // Mega Win
			jsontype = "megawin";
		else if((popup.GetShareType() & 32768) > 0) // Ultra Win
			jsontype = "ultrawin";
		else if((popup.GetShareType() & 2) > 0 || (popup.GetShareType() & 256) > 0 || (popup.GetShareType() & 512) > 0 || (popup.GetShareType() & 1024) > 0 || (popup.GetShareType() & 2048) > 0) // Jackpot
			jsontype = "jackpot";
		else
		{
			Debug.Log("GameManager::OnFacebookFeed(CPopupBigwin, JSONArray) - wrong share type");
			return;
		}

		if(shareinfoarray != null)
		{
			foreach (JSONNode json in shareinfoarray)
			{
				if(jsontype.CompareTo(json["type"].Value) == 0)
				{
					node = json;
					break;
				}
			}

			if(node == null)
			{
				Debug.Log("GameManager::OnFacebookFeed(CPopupBigwin, JSONArray) - shareinfo " + jsontype + " was not found");
				return;
			}
		}
		else
		{
			Debug.Log("GameManager::OnFacebookFeed(CPopupBigwin, JSONArray) - shareinfoarray was not found");
			return;
		}
		
		picture = string.Format( "{0}/images/event/OpenEvent/{1}/{2}.png", GlobalDefine._szCDNUrl, code, node["img"].Value );
		link 	= node["bl"].Value;
		
		// The text choice uses a wider bit set than the entry choice, so type 6 posts the jackpot
		// picture and link with the big-win caption and message. Within this branch, mega
		// overrides big win, and ultra overrides both unless mega is also set.
		if(           ((popup.GetShareType() & 4)     > 0
					|| (popup.GetShareType() & 4096)  > 0
					|| (popup.GetShareType() & 8192)  > 0
					|| (popup.GetShareType() & 16384) > 0 // Mega Win
					|| (popup.GetShareType() & 32768) > 0) // Ultra Win
					)
		{
			
			actionname = "bigwin";
			string szGameName = StringPack.GetGameNameLong((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);
			caption = StringPack.STRING_BIGWIN_TXT ;
			
			
			description = string.Format( StringPack.STRING_BIG_WIN_SHARE_MESSAGE, popup.winMoney,szGameName);

			if((popup.GetShareType() & 16384) > 0)
			{
				caption = StringPack.STRING_MEGAWIN_TXT;
				description = string.Format( StringPack.STRING_MEGA_WIN_SHARE_MESSAGE, popup.winMoney,szGameName);
			}
			else if((popup.GetShareType() & 32768) > 0) // Ultra Win
			{
				caption = StringPack.STRING_ULTRAWIN_TXT;
				description = string.Format( StringPack.STRING_ULTRA_WIN_SHARE_MESSAGE, popup.winMoney,szGameName);
			}

			actionvalue = "big_win";
			name = "win";

		}
		else if((popup.GetShareType() & 2) 	  > 0 
			 || (popup.GetShareType() & 256)  > 0 
			 || (popup.GetShareType() & 512)  > 0 
			 || (popup.GetShareType() & 1024) > 0
			 || (popup.GetShareType() & 2048) > 0 )
		{
			actionname = "jackpot";
			string szGameName = StringPack.GetGameNameLong((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);
			caption = StringPack.STRING_JACKPOT_TXT;
			
			description = string.Format( StringPack.STRING_JACKPOT_SHARE_MESSAGE, popup.winMoney,szGameName);

			actionvalue = "big_win";
			name = "win";
		}
		
		data["message"] = " ";
		data["application"] = "fullhouse casino";
		data["caption"] = StringPack.STRING_FULL_HOUSE_CASINO;
		data["description"] = description;
		data["link"] = link;
		data["name"] = caption;
		data["picture"] = picture;
		#endregion

		bool hasPublishActionPermission = false;
		foreach (string permission in AccessToken.CurrentAccessToken.Permissions) {
			if( permission.Equals( "publish_actions" ) )
			{
				hasPublishActionPermission = true;
			}
		}
		
		// permission 있을 경우 바로 페이스북에 팝업, bigwin 공유 링크 post
		if ( hasPublishActionPermission )
		{
			FB.API("me/feed", HttpMethod.POST, CpopBigWinFBCallback2, data);
		}
		// permission 없을 경우 로그인할때 Post Action permission을 준다. 
		else
		{
			FB.LogInWithPublishPermissions(new string[]{"publish_actions"}, delegate(ILoginResult result)
			{ 
				foreach (string permission in result.AccessToken.Permissions) {
					if( permission.Equals( "publish_actions" ) )
					{
						FB.API("me/feed", HttpMethod.POST, CpopBigWinFBCallback2, data);
						break;
					}
				}
			});
		}
	}
	/// <summary>
	/// Only logs whether the big-win reward request succeeded, with the response text on success.
	/// </summary>
	private void CpopBigwinShareRewardCallback(MGASClient.RESULT result, string text)
	{
		if(result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log("CBApiShareReward " + text);
		}
		else
		{
			Debug.Log("FailedCBApiShareReward");
		}
	}
	
	/// <summary>
	/// Waits for the end of the frame because ReadPixels copies from the rendered frame. It then
	/// captures the whole screen into an RGB24 texture, encodes it as PNG and uploads it to
	/// me/photos, with CpopBigWinFBCallback handling the result.
	/// </summary>
	IEnumerator CpopBigWinFacebookFeed()
	{
		Debug.Log("ButtonManager::FacebookFeed");
		
		yield return new WaitForEndOfFrame();
		
		Texture2D _tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
	    _tex.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
	    _tex.Apply();
        var screenShot = _tex.EncodeToPNG();
    
		
		var _form = new WWWForm();
		
		_form.AddBinaryData("image", screenShot, "CalriviaCasino.png");
		_form.AddField("Calrivia Casino~!~!~!~!~!", 1);
		FB.API("me/photos", HttpMethod.POST, CpopBigWinFBCallback, _form);
	}
		
	/// <summary>
	/// Records the response text. The texture is kept only when ApiQuery mentions "/picture";
	/// otherwise lastResponseTexture stays null.
	/// </summary>
	private void CpopBigWinFBCallback(IGraphResult result)
	{		
		lastResponseTexture = null;
		if (!string.IsNullOrEmpty( result.Error))
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!ApiQuery.Contains("/picture"))
		{
			lastResponse = "Success Response:\n" + result.RawResult;
		}
		else
		{	
			lastResponseTexture = result.Texture;
			lastResponse = "Success Response:\n";
		}
		Debug.Log("CpopBigWinFBCallback Facebook Feed Test________________________________________________" + lastResponse);
	}
	/// <summary>
	/// Big-win counterpart of CallbackForLevelUp. share_type and auth_key are read from the
	/// shareType and pShareKey fields when the queued request is built, so an OnFacebookFeed call
	/// made before then replaces them.
	/// </summary>
	private void CpopBigWinFBCallback2(IGraphResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else
		{
			lastResponse = "Success Response:\n" + result.RawResult;
			Debug.Log( lastResponse );
		    
			JSONNode jsonRet = JSON.Parse(result.RawResult);
			
			if (!result.Cancelled)
			{
				AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
				                                       .SetController("/GameShareReward")
				                                       .SetParam(new MGASClient.MGASSetParam((el) => {
					if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					{
						return false;
					}

					el.AddBodyParam("usn", GlobalData.g_iUSN)
					.AddBodyParam("login_token", GlobalData.g_strLoginToken)
					.AddBodyParam("share_type", shareType)
					.AddBodyParam("auth_key", pShareKey);
					
					return true;
				}))
				.SetCallback(new MGASClient.MGASCallback(CpopBigwinShareRewardCallback)));
				return;
			}
		}
		
		AndroidManager.Instance.NSLog("GameManager::CpopBigWinFBCallback2 : " + lastResponse);
	}

	/// <summary>
	/// Handles a share result delivered as text instead of through an SDK callback. The key and
	/// type are copied into locals before enqueueing, so later changes to the fields do not affect
	/// this request. An empty result only logs.
	/// </summary>
	public void webCallBack(string p_result)
	{
		int _eType = 0;
		string tShareKey = string.Empty;
		// When sharePopType is 0, the key is read from the level-up popup reference and the type
		// is the level-up share type, so that popup must have been set earlier.
		if( sharePopType == 0 )
		{
			_eType = 1;
			tShareKey = userLvPop.GetShareKey();
		}
		else
		{
			tShareKey = pShareKey;
			_eType = shareType;
		}

		if (string.IsNullOrEmpty(p_result))
		{
			lastResponse = "Error Response:";
		}
		else
		{
			lastResponse = "Success Response:\n" + p_result;
			Debug.Log( lastResponse );
			
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
					                                       .SetController("/GameShareReward")
					                                       .SetParam(new MGASClient.MGASSetParam((el) => {
						if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
						{
							return false;
						}
						
						el.AddBodyParam("usn", GlobalData.g_iUSN)
						.AddBodyParam("login_token", GlobalData.g_strLoginToken)
						.AddBodyParam("share_type", _eType)
						.AddBodyParam("auth_key", tShareKey);
						
						return true;
					}))
					.SetCallback(new MGASClient.MGASCallback(ApiGameShareRewardCallback)));
			return;
		}
		Debug.Log("Facebook Feed Test________________________________________________" + lastResponse);
	}

	/// <summary>
	/// Only logs whether the reward request succeeded; nothing else depends on the outcome.
	/// </summary>
	private void ApiGameShareRewardCallback(MGASClient.RESULT result, string text)
	{
		if(result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log("CBApiShareReward");
		}
		else
		{
			Debug.Log("FailedCBApiShareReward");
		}
		
		try
		{
		}
		catch(Exception)
		{
			
		}
	}
	
	/// <summary>
	/// Same capture and upload as CpopBigWinFacebookFeed, but its callback closes the open popup
	/// afterwards.
	/// </summary>
	IEnumerator FacebookFeed()
	{
		Debug.Log("ButtonManager::FacebookFeed");
		
		yield return new WaitForEndOfFrame();
		
		Texture2D _tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
	    _tex.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
	    _tex.Apply();
        var screenShot = _tex.EncodeToPNG();

		
		var _form = new WWWForm();
		
		_form.AddBinaryData("image", screenShot, "CalriviaCasino.png");
		_form.AddField("Calrivia Casino~!~!~!~!~!", 1);
		FB.API("me/photos", HttpMethod.POST, Callback, _form);
	}
		
	/// <summary>
	/// Closes the currently open popup after any outcome, errors included.
	/// </summary>
	private void Callback(IGraphResult result)
	{		
		lastResponseTexture = null;
		if (!string.IsNullOrEmpty( result.Error))
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!ApiQuery.Contains("/picture"))
		{
			lastResponse = "Success Response:\n" + result.RawResult;
		}
		else
		{	
			lastResponseTexture = result.Texture;
			lastResponse = "Success Response:\n";
		}
		
		Debug.Log("Facebook Feed Test________________________________________________" + lastResponse);
		
		PopupManager.Instance.DeleteOpenPopup();
	}
	

	/// <summary>
	/// Posts a bonus-chance share. shareinfoarray must already be loaded, and shareKey is stored
	/// for the reward request sent after posting.
	/// </summary>
	public void FacebookPublishShare(string shareKey, string randomImageURL, long rewardMoney, int rewardShareCount)
	{
		this.shareKey = shareKey;

		bool hasPublishActionPermission = false;

		string link = string.Empty;
		
		// The first "share" entry wins here, and its "bl" is used as a format string with shareKey
		// as {0}, so it needs a {0} placeholder to carry the key. Without a "share" entry, the
		// link is empty.
		foreach (JSONNode json in shareinfoarray)
		{
			if("share".CompareTo(json["type"].Value) == 0)
			{
				link = json["bl"].Value;
				break;
			}
		}

		#region value set
		var data = new Dictionary<string, string>();
		data["message"] = " ";
		data["application"] = "fullhouse casino";
		data["caption"] = StringPack.STRING_FULL_HOUSE_CASINO;
		data["description"] = string.Format( StringPack.STRING_BONUS_CHANCE_MESSAGE, rewardMoney, rewardShareCount );
		data["link"] = string.Format( link, shareKey );
		data["name"] = StringPack.STRING_BONUS_CHANCE;
		data["picture"] = randomImageURL;

		#endregion
		
		foreach (string permission in AccessToken.CurrentAccessToken.Permissions) {
			if( permission.Equals( "publish_actions" ) )
			{
				hasPublishActionPermission = true;
			}
		}
		
		// permission 있을 경우 바로 페이스북에 팝업, bigwin 공유 링크 post
		if ( hasPublishActionPermission )
		{
			FB.API("me/feed", HttpMethod.POST, FacebookPublishShareCallback, data);
		}
		// permission 없을 경우 로그인할때 Post Action permission을 준다. 
		else
		{
			FB.LogInWithPublishPermissions(new string[]{"publish_actions"}, delegate(ILoginResult result)
			{ 
				foreach (string permission in result.AccessToken.Permissions) {
					if( permission.Equals( "publish_actions" ) )
					{
						FB.API("me/feed", HttpMethod.POST, FacebookPublishShareCallback, data);
						break;
					}
				}
			});	
		}
	}
	
	/// <summary>
	/// Text-result counterpart of FacebookPublishShareCallback: any nonempty result counts as
	/// success and queues /FacebookShare with share_type 1 and the stored shareKey.
	/// </summary>
	public void WebFacebookPublishShareCallback(string result)
	{
		string response;
		if(string.IsNullOrEmpty(result))
		{
			response = "Error Response:";
		}
		else
		{
			response = "Success Response:\n" + result;
			
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
			                                       .SetController("/FacebookShare")
			                                       .SetParam(new MGASClient.MGASSetParam((el) => {
				if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				{
					return false;
				}
				
				el.AddBodyParam("usn", GlobalData.g_iUSN)
				.AddBodyParam("login_token", GlobalData.g_strLoginToken)
				.AddBodyParam("share_type", 1)
				.AddBodyParam("share_key", shareKey);
				
				return true;
			}))
			.SetCallback(new MGASClient.MGASCallback(ApiFacebookShare)));
		}
		Debug.Log(response);
	}
	
	private void FacebookPublishShareCallback(IGraphResult result)
	{
		string response;
		if (!string.IsNullOrEmpty( result.Error))
		{
			response = "Error Response:\n" + result.Error;
		}
		else
		{
			response = "Success Response:\n" + result.RawResult;

			JSONNode json = JSON.Parse(result.RawResult);
			// A JSON "cancelled" flag set to true ends handling after logging, so no reward
			// request is queued for a cancelled share.
			if(json["cancelled"] != null && json["cancelled"].AsBool == true)
			{
				Debug.Log(response);
				return;
			}
			
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
			                                       .SetController("/FacebookShare")
			                                       .SetParam(new MGASClient.MGASSetParam((el) => {
				if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				{
					return false;
				}
				
				el.AddBodyParam("usn", GlobalData.g_iUSN)
				.AddBodyParam("login_token", GlobalData.g_strLoginToken)
				.AddBodyParam("share_type", 1)
				.AddBodyParam("share_key", shareKey);
				
				return true;
			}))
			.SetCallback(new MGASClient.MGASCallback(ApiFacebookShare)));
		}
		Debug.Log(response);
	}
	
	/// <summary>
	/// Maps the server's PROC_STAT code to a popup. "00" marks the lobby's new icon when an
	/// N_LobbyManager exists and shows the gift-box message. 21, 22, 24 and 25 or 26 show their own
	/// messages. These five cases pass FacebookShareClickPop as the popup callback; any other code
	/// or a failed request shows the invalid-user message with no callback.
	/// </summary>
	private void ApiFacebookShare(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS) 
		{
			JSONNode json = JSON.Parse(text);
			Debug.Log("ApiFacebookShare result is " + text);
			string resultCode = json["PROC_STAT"].Value;
			if (resultCode == "00") 
			{
				N_LobbyManager loguiMgr = UnityEngine.Object.FindObjectOfType<N_LobbyManager>();
				if(loguiMgr != null){
					loguiMgr.showNewIcon(1,true);
				}
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_CHECK_YOUR_GIFT_BOX, new OnCBEvent(FacebookShareClickPop), false);
			}
			else if (resultCode == "21") 
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_WRONG_APPROACH, new OnCBEvent(FacebookShareClickPop), false);
			}
			else if (resultCode == "22") 
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SHARE_EVENT_AVAILABLE_ONCE_A_DAY, new OnCBEvent(FacebookShareClickPop), false);
			}
			else if (resultCode == "24") 
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_INVALID_RECEIVING_REWARD_USER, new OnCBEvent(FacebookShareClickPop), false);
			}
			else if (resultCode == "25" ||  resultCode == "26") 
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_EXPIRED_LINK, new OnCBEvent(FacebookShareClickPop), false);
			}
			else // Fail
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_INVALID_RECEIVING_REWARD_USER, null, false);
			}
		}
		else 
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_INVALID_RECEIVING_REWARD_USER, null, false);
		}
	}
	
	
	/// <summary>
	/// Needs a "CasinoLobby" object with a CasinoLobby component in the scene. A bResult of 0 sends
	/// showNextOrderPop and any other value sends checkEventGame, both by name through SendMessage.
	/// </summary>
	private void FacebookShareClickPop()
	{
		GameObject objlobby = GameObject.Find("CasinoLobby");
		
		if(objlobby.GetComponent<CasinoLobby>().popupChkPck.bResult == 0)
		{
			objlobby.SendMessage("showNextOrderPop");
		}
		else
		{
			objlobby.SendMessage("checkEventGame");
		}
	}
	
	/// <summary>
	/// Sets the due time to now plus iSecond; e.g. 3600 gives one hour from now. Saves it under
	/// "timebonus" as DateTime.ToString text, which follows the current culture. Local time is used
	/// both for the deadline and for the checks in TimeChecker.
	/// </summary>
	public void RegisterTimeBonus( int iType, int iSecond )
	{
		iTimeBonusType = iType;
		
		tTimeBonus = DateTime.Now.AddSeconds( iSecond );
		
		Debug.Log( "GameManager::TimeBonusCheck Now LocalTime: " + tTimeBonus + " Type:" + iType + " iSecond:" + iSecond);
		
		PlayerPrefs.SetString( "timebonus", tTimeBonus.ToString() );
	}
	
	
	/// <summary>
	/// Polls once a second. Instead of looping, it starts a fresh copy of itself by name, which
	/// keeps it stoppable with StopCoroutine("TimeChecker"). It compares against the tTimeBonus
	/// field, so _time is only passed along, and a RegisterTimeBonus call while it runs moves the
	/// deadline. When the bonus is due, it sets LobbyManager's bTimeBonus and ends.
	/// </summary>
	private IEnumerator TimeChecker(DateTime _time)
	{
		Debug.Log("Robin Time Bonus Test GameManager Time Bonus Check 2 : " + tTimeBonus);
		
		yield return new WaitForSeconds(1f);
		
		if(DateTime.Now < tTimeBonus)
		{
			base.StartCoroutine( "TimeChecker", _time );
		}
		else
		{
			LobbyManager.Instance.bTimeBonus = true;
		}
	}
}
