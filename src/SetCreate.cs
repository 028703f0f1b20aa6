/*
 * Builds the create-room form. Start merges the table options into AssignManager's shared list,
 * sorted from highest to lowest seed money. It then fills the blind popup with up to iBlindMaxCnt
 * options, starting at the highest stake the balance covers. The popup labels and lTableOption are
 * filled in step, so OnCreateButton can turn the chosen label back into its option and send the
 * lobby request.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetCreate : MonoBehaviour 
{
	public UIPopupList popBlind;

	public UIToggle[] tgPlayer;

	public UIToggle[] tgSpeed;

	public UIInput ipPass;

	private List<MS_TableOption> lTableOption = new List<MS_TableOption>();

	public int iBlindMaxCnt = 5;

	void Start () 
	{
		// Clearing the shared list lets SetTableOptions rebuild it from scratch each time the form
		// starts.
		AssignManager.Instance.lTableOption.Clear ();

		popBlind.items.Clear ();

		lTableOption.Clear ();

		SetTableOptions ();

		// If no option passes the balance test, iTemp stays 0, which is the highest seed money.
		int iTemp = 0;

		for(int i = 0; i < AssignManager.Instance.lTableOption.Count; i++)
		{
			// The list runs from high to low, so the first match is the largest stake the balance
			// covers; a seed money of 10 needs a balance of at least 2000.
			if(GlobalData.g_lTotAccount >= AssignManager.Instance.lTableOption[i].n64SeedMoney * 2 * 100 )
			{
				iTemp = i; break;
			}
		}

		Debug.Log ("Gartatia Enter Index Test 1 : " + iTemp);

		Debug.Log ("Gartatia Enter Index Test 2 : " + iBlindMaxCnt);

		Debug.Log ("Gartatia Enter Index Test 2 : " + AssignManager.Instance.lTableOption [iTemp].n64SeedMoney );

		Debug.Log ("Gartatia Enter Index Test 3 : " + AssignManager.Instance.lTableOption.Count );

		string down = null;

		string up = null;

		for(int k = 0; k < iBlindMaxCnt; k++)
		{
			if(iTemp + k >= AssignManager.Instance.lTableOption.Count)
			{				
				break; 
			}
		
			// Options skipped here still use up a slot of the window, because k advances anyway,
			// so the popup can hold fewer than iBlindMaxCnt entries.
			if(AssignManager.Instance.lTableOption[iTemp+k].bSINo != 1)			
			{				
				continue; 
			}
		
			// Values of 1 or more get a K on both halves, so 5 becomes "5K / 10K"; smaller values
			// show the lower half without the suffix.
			if(AssignManager.Instance.lTableOption[iTemp+k].n64SeedMoney >= 1)			
			{
				down = (AssignManager.Instance.lTableOption[iTemp+k].n64SeedMoney / 1).ToString()+"K";

				up = ((AssignManager.Instance.lTableOption[iTemp+k].n64SeedMoney / 1) * 2).ToString()+"K";
			}
			else
			{
				down = (AssignManager.Instance.lTableOption[iTemp+k].n64SeedMoney).ToString();
			
				if((AssignManager.Instance.lTableOption[iTemp+k].n64SeedMoney * 2) >= 1)				
				{
					up = ((AssignManager.Instance.lTableOption[iTemp+k].n64SeedMoney * 2) / 1).ToString()+"K";
				}
				else
				{				
					up = (AssignManager.Instance.lTableOption[iTemp+k].n64SeedMoney * 2).ToString();
				}			
			}
		
			string temp = down + " / " + up;
		
			// The option and its label are added at the same index, and OnCreateButton relies on
			// that.
			lTableOption.Add(AssignManager.Instance.lTableOption[iTemp+k]);
		
			popBlind.items.Add(temp);
		}
	}

	public void SetTableOptions()
	{
		TableOptions table = DataHelper.Instance().Find<TableOptions>();

		// Options are de-duplicated by seed money: the first option seen for a given value is
		// kept, and later ones with the same value are dropped.
		foreach(KeyValuePair<uint, MS_TableOption> pair in table.table)
		{
			bool bTemp = false;

			foreach(MS_TableOption newTable in AssignManager.Instance.lTableOption)
			{
				if(newTable.n64SeedMoney == pair.Value.n64SeedMoney)
				{
					bTemp = true;
					break;
				}
			}

			if(bTemp == true)
			{
				continue;
			}
			else
			{
				AssignManager.Instance.lTableOption.Add (pair.Value);
			}
		}

		AssignManager.Instance.lTableOption.Sort (Quick_Sort);
	}
	
	/// <summary>
	/// Comparison for List.Sort that orders by descending seed money: it returns 1 when the first
	/// argument is smaller, so it goes after the larger one.
	/// </summary>
	int Quick_Sort(MS_TableOption _table1, MS_TableOption _table2)
	{
		if(_table1.n64SeedMoney < _table2.n64SeedMoney)
			return 1;

		if(_table1.n64SeedMoney == _table2.n64SeedMoney)
			return 0;

		return -1;
	}

	public void OnCreateButton()
	{		
		// With the first player toggle on, the request asks for 6 seats and cSeat 3; otherwise it
		// asks for 9 seats and cSeat 4. The first speed toggle sends option type 0, otherwise 1.
		byte bMax = (byte)(tgPlayer[0].value ? 6 : 9 );

		byte bSpeed = (byte)(tgSpeed[0].value ? 0 : 1);
		
		sbyte cSeat = (sbyte)(tgPlayer[0].value ? 3 : 4);
		
		int i = 0;
		
		// The selected popup text is matched against the labels to recover its index into
		// lTableOption; if two labels are the same, the first one wins.
		for (i = 0; i < popBlind.items.Count; i++)
		{
			if (popBlind.value.Equals (popBlind.items [i]))
			{
				break;
			}
		}
		
		MS_TableOption target = lTableOption[i];

		Debug.Log ("gartatia Table Option Bug Test Number : " + target.wTableOptionNo);
		
		NetworkManager.SendPacketToLobby (new LMCS_CreateRoomReq
		                                  { HWord = FPPacket_LSMC.HPD_LM_CREATE_ROOM, LWord = FPPacket_LSMC.LMCS_CREATEROOM_REQ_TAG,              
		                                       create_room = 
		                                       { bMaxSeat  = bMax, bOptionType = bSpeed, bSINo = target.bSINo, wTableOptionNo = target.wTableOptionNo},
		                                       cSeat = cSeat,
		                                       bAutoSitdownType = (byte)AUTO_SITDOWN_TYPE.AST_ALWAYS});
	}
}
