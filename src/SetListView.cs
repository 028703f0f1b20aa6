/*
 * Lobby list panel. Start points the anchor and viewport at the lobby camera, and only an object
 * named "BuddyList" also hands its viewport corners, grid target and drag camera to LobbyManager.
 * The tab buttons and filter checks combine into a bit mask. SetRoomList uses that mask to fetch
 * tables sorted from highest to lowest seed money and creates one list item per table. ResetRoom
 * destroys those items and rebuilds them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SetListView : MonoBehaviour
{
	[SerializeField] UICheckButtons _btnBeginner;

	[SerializeField] UICheckButtons _btnRegular;

	[SerializeField] UICheckButtons _btnVIP;

	[SerializeField] UICheckButtons _filter9Player;

	[SerializeField] UICheckButtons _filter6Player;
	
	[SerializeField] UICheckButtons _filterFull;

	[SerializeField] UICheckButtons _filterEmpty;

	[SerializeField] UIAnchor uiAnchor;

	[SerializeField] UIDraggableCamera goCamera;

	[SerializeField] UIViewport uiViewPort;

	[SerializeField] public GameObject goTarget;

	private List<GameTable> _showTables;

	[SerializeField] List<GameObject> lTableList;

	protected Transform myTrans;

	/// <summary>
	/// Index of the active tab: 0 Beginner, 1 Regular, 2 VIP.
	/// </summary>
	private int _oldTap = 0;
	
	/// <summary>
	/// SetRoomList compares the current mask with this value; it starts at 0, so a mask of 0 builds
	/// no items.
	/// </summary>
	private int _filterState;
	
	/// <summary>
	/// Orders tables by ascending seed money.
	/// </summary>
	private class CmpTableSeedMoney : IComparer<GameTable>
	{
		public int Compare(GameTable lhs, GameTable rhs)
		{
			if (lhs.option.n64SeedMoney > rhs.option.n64SeedMoney) return 1;
			if (lhs.option.n64SeedMoney < rhs.option.n64SeedMoney) return -1;
			return 0;
		}
	}
	
	/// <summary>
	/// Orders tables by descending seed money; SetRoomList uses it so the highest stakes come
	/// first.
	/// </summary>
	private class CmpTableSeedMoneyReverse : IComparer<GameTable>
	{
		public int Compare(GameTable lhs, GameTable rhs)
		{
			if (lhs.option.n64SeedMoney < rhs.option.n64SeedMoney) return 1;
			if (lhs.option.n64SeedMoney > rhs.option.n64SeedMoney) return -1;
			return 0;
		}
	}
	
	void Awake()
	{
		myTrans = transform;
	}
	
	void Start()
	{
		uiAnchor.uiCamera = LobbyManager.Instance.goCamera.GetComponent<Camera> ();

		uiViewPort.sourceCamera = LobbyManager.Instance.goCamera.GetComponent<Camera> ();

		// What happens here depends on the GameObject's name; "TableList" and any other name get
		// only the camera setup above.
		switch(gameObject.name)
		{
			case "BuddyList":
				{
					uiViewPort.topLeft = LobbyManager.Instance.goBuddyTop.transform;
					
					uiViewPort.bottomRight = LobbyManager.Instance.goBuddyBottom.transform;
					
					LobbyManager.Instance.goBuddyOffset = goTarget;
					
					LobbyManager.Instance.goBuddyCamera = goCamera;
					
					break;
				}
				
			case "TableList":
				{
					break;
				}
		}	
	}

	private bool OnChangedTapBtn(int idx)
	{
		// Choosing the tab that is already active forces its button back on and returns false to
		// report that nothing changed.
		if (_oldTap == idx)
		{
			if (_oldTap == 0) _btnBeginner.Check = true;
			else if (_oldTap == 1) _btnRegular.Check = true;
			else if (_oldTap == 2) _btnVIP.Check = true;
				
			return false;
		}
		
		_btnBeginner.Check = (idx == 0);
		_btnRegular.Check = (idx == 1);
		_btnVIP.Check = (idx == 2);
		
		_oldTap = idx;
		
		return true;
	}
		
	/// <summary>
	/// Bits: 1 full, 2 empty, 4 nine-player, 8 six-player, then 16, 32 or 64 for the tab. Only one
	/// tab bit is set, checked in Beginner, Regular, VIP order. For example, Regular with
	/// six-player and empty gives 32|8|2 = 42.
	/// </summary>
	private int GetTableFilter()
	{
		int filter = 0;
		
		if (_btnBeginner.Check == true)
			filter |= 16;
		else if (_btnRegular.Check == true)
			filter |= 32;
		else if (_btnVIP.Check == true)
			filter |= 64;
		
		if (_filter9Player.Check == true)
			filter |= 4;
		if (_filter6Player.Check == true)
			filter |= 8;
		
		if (_filterFull.Check == true)
			filter |= 1;
		if (_filterEmpty.Check == true)
			filter |= 2;
		
		return filter;
	}
	
	private void ShowFilteredList()
	{
	}
	
	public void ResetRoom()
	{
		// Every item created by SetRoomList is destroyed before the rebuild; if the mask equals
		// _filterState, SetRoomList returns early and the list stays empty.
		foreach(GameObject room in lTableList)
		{
			Destroy(room);
		}

		lTableList.Clear ();

		SetRoomList ();
	}

	public void SetRoomList()
	{
		int filter = GetTableFilter();

		if (filter == _filterState) return;

		Debug.Log ("_________________________________________________filter : "  + filter);

		GameTableList roomList = DataHelper.Instance().Find<GameTableList>();

		_showTables = roomList.FilteredList(filter, new CmpTableSeedMoneyReverse());

		Debug.Log ("Room List Count : " + _showTables.Count);

		UIGrid uiGrid = goTarget.transform.GetComponent<UIGrid>();

		for(int i = 0; i < _showTables.Count; i++)
		{
			// Each item is a copy of LobbyManager's goList[1] placed under goTableOffset and named
			// by its position; its SetTable fills in that table's data.
			GameObject temp = NGUITools.AddChild(LobbyManager.Instance.goTableOffset, LobbyManager.Instance.goList[1]);
			temp.name = i.ToString();
			lTableList.Add (temp.gameObject);
		
			temp.GetComponent<SetTable>().SetTableList (_showTables[i]);
		}	

		// The first item is moved to world origin before the grid lays out the rest.
		if (lTableList.Count > 0)
			lTableList[0].transform.position = new Vector3(0f,0f,0f);
		uiGrid.Reposition ();
	}

	public void OnLogInLobby()
	{
		// A balance of 4999 picks Beginner, 5000 to 99999 picks Regular, and 100000 or more picks
		// VIP; only the tab checks change, and the list is not rebuilt here.
		if(GlobalData.g_lTotAccount < 5000)
		{
			OnChangedTapBtn(0);
		}
		else if(GlobalData.g_lTotAccount < 100000)
		{
			OnChangedTapBtn(1);
		}
		else
		{
			OnChangedTapBtn(2);
		}
	}
}
