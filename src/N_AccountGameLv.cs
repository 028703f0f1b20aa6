/*
 * Shows the player's per-game level list, split into slot games and board games. The first enable
 * sends a GameLevelInfo request through the MGAS client. Its callback stores the JSON list, marks
 * the view as loaded and builds the tab last chosen. After that, showSlotList and showBoardList
 * rebuild from the stored data without a new request, and both do nothing while a loading
 * indicator is present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static MGASClient;
using SimpleJSON;

public class N_AccountGameLv : MonoBehaviour
{
	/// <summary>
	/// Set only after a successful response with PROC_STAT "00", so a failed request is sent again
	/// on the next enable.
	/// </summary>
	bool isInited = false;

	public tk2dUIScrollableArea scrollArea;
	public Transform gameList;
	public Transform listItem;

	LoadingIndicator loadingIndicator;

	/// <summary>
	/// Parallel to StringPack.STRING_ACCOUNT_GAME_NAMES: the id at index i selects the name at
	/// index i, so id 11 maps to entry 2.
	/// </summary>
	public static int[] gameNameIndexValue = { 
		1, 2, 11, 12, 51, 52, 60, 62, 63, 64, 65, 66, 67, 68, 69, 70, 71, 72, 13, 73, 14
	};

	public static int[]  slotItems = { 52,60,62,63,64,65,66,67,68,69,70,71,72,73,74,75,76,77,78,79,80 };
	// Use this for initialization
	void Start()
	{

	}

	void OnEnable()
	{
		if (!isInited)
		{
			initList();
		}
	}

	void initList()
	{
		N_Utils.removeAllChild(gameList);
		loadingIndicator = LoadingIndicator.Create(gameList, true, Vector3.zero);

		AndroidManager.Instance.mgasclient.Enq(
		 MGASElement.Create().SetController("/GameLevelInfo")
		.SetParam(new MGASSetParam((MGASElement el) => 
		{
			// Without a login user number and token, the callback returns false and adds nothing;
			// otherwise both are added as URI parameters in that order.
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
			{
				return false;
			}
			el.AddURiParam(GlobalData.g_iUSN)
			.AddURiParam(GlobalData.g_strLoginToken);
			return true;
		}))
		.SetCallback(ApiGameLevelInfoCallback)
		);
	}

	private void ApiGameLevelInfoCallback(RESULT result, string text)
	{
		if(result == RESULT.SUCCESS)
		{
			Debug.Log(String.Format("accountGameLvInfoResult => {0}", text));
			JSONNode getPacket = JSON.Parse(text);
			if(getPacket == null)
			{
				return;
			}
			
			// Any other PROC_STAT leaves the view unloaded; on a successful response the indicator
			// is removed in either case.
			switch(getPacket["Result"]["PROC_STAT"].Value)
			{
			case "00":
				rankData = getPacket["List"];
				isInited = true;
				// isSlotList still holds the last tab built, false by default, so the first build
				// shows board games.
				setGameLvList(isSlotList);
				break;
			}
			if(loadingIndicator != null)
			{
				Destroy(loadingIndicator.gameObject);
				loadingIndicator = null;
			}
		}
		else
		{
			if(loadingIndicator != null)
			{
				try
				{
					Destroy(loadingIndicator.gameObject);
				}
				catch (Exception)
				{
				}
			}
		}
	}

	public void showSlotList()
	{
		if (loadingIndicator != null) return;
		if (!isInited)
		{
			initList();
		}
		else
		{
			setGameLvList(true);
		}
	}

	public void showBoardList()
	{
		if (loadingIndicator != null) return;
		if (!isInited)
		{
			initList();
		}
		else
		{
			setGameLvList(false);
		}
	}

	JSONNode rankData;
	bool isSlotList;
	void setGameLvList(bool isSlots)
	{
		// Rebuilds the list from scratch; entries whose game type has no name in StringPack are
		// skipped in both tabs, and count keeps the shown rows consecutive.
		isSlotList = isSlots;
		if (rankData == null) return;

		N_Utils.removeAllChild(gameList);
		scrollArea.ContentLength = 0;

		int count = 0;
		for (int i = 0; i < rankData.Count; i++)
		{
			if (isSlots == true)
			{
				if (isSlotGameId(rankData[i]["GAME_TYPE"].AsInt) && StringPack.GetGameName((MD_CLIENTTYPE_ID)rankData[i]["GAME_TYPE"].AsInt) != string.Empty)
				insertItem(i, count++);
			}
			else
			{
				if (isSlotGameId(rankData[i]["GAME_TYPE"].AsInt) == false && StringPack.GetGameName((MD_CLIENTTYPE_ID)rankData[i]["GAME_TYPE"].AsInt) != string.Empty)
				insertItem(i, count++);
			}
		}
		gameList.localPosition = Vector3.zero;
	}

	bool isSlotGameId(int p_id)
	{
		// Game types 52 and above count as slots; for example 51 goes to the board tab and 52 to
		// the slot tab.
		if (p_id >= 52)
		{
			return true;
		}

		return false;
	}

	string getGameNameById(int p_id)
	{
		for (int i = 0; i < gameNameIndexValue.Length; i++)
		{
			if (gameNameIndexValue[i] == p_id)
			{
				return StringPack.STRING_ACCOUNT_GAME_NAMES[i];
			}
		}
		return string.Empty;
	}

	void insertItem(int dataIndex, int p_listIndex)
	{
		Transform tItem = Instantiate(listItem) as Transform;
		tItem.parent = gameList;
		tItem.localScale = Vector3.one;
		tItem.localPosition = new Vector3(0, -p_listIndex * 86f, 0);
		tItem.Find("gameName").GetComponent<SysFontText>().Text = StringPack.GetGameLVName((MD_CLIENTTYPE_ID)rankData[dataIndex]["GAME_TYPE"].AsInt);
		tItem.Find("gageBg").Find("lvTxt").GetComponent<tk2dTextMesh>().text = rankData[dataIndex]["GAME_LEVEL"].Value;
		// The gauge width is the share of the current level already earned: with start 1000, end
		// 3000 and point 1500 it is 500 / 2000 = 0.25.
		tItem.Find("gageBg").Find("levelGage").GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, 0, (float)(rankData[dataIndex]["GAME_LEVEL_POINT"].AsLong - rankData[dataIndex]["GAME_LEVEL_START_POINT"].AsLong) / (rankData[dataIndex]["GAME_LEVEL_END_POINT"].AsLong - rankData[dataIndex]["GAME_LEVEL_START_POINT"].AsLong)
		                                                    , 1);
		// Integer division by 1000 drops the remainder, e.g. 12345 shows as 12.
		tItem.Find("exp").GetComponent<SysFontText>().Text = "EXP " + GameManager.Instance.ToStringMoney(rankData[dataIndex]["NEXT_LEVEL_POINT"].AsLong / 1000, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		tItem.Find("bigWinChip").GetComponent<SysFontText>().Text = GameManager.Instance.ToStringMoney(rankData[dataIndex]["BIG_WIN"].AsLong, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL); ;
		tItem.Find("chipEarned").GetComponent<SysFontText>().Text = GameManager.Instance.ToStringMoney(rankData[dataIndex]["EARN_MONEY"].AsLong, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL); ;

		// Rows are placed 86 units apart, and the content length grows by the same 86 for each
		// row.
		scrollArea.ContentLength += 86;
	}
}
