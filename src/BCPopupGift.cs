/*
 * Builds a gift-selection panel from 44 pooled gift items owned by LobbyManager, laid out on pages
 * of 21, and sends a present packet for the selected item from userSeat to targetSeat. InitGift
 * borrows and positions the items only on its first call, but it re-checks level locks on every
 * call. OnDestroy hands the same 44 objects back to the pool, hidden and parented under the pool
 * holder.
 */
using System.Collections.Generic;
using UnityEngine;

public class BCPopupGift : MonoBehaviour {
	[SerializeField]
	private GameObject goGiftZone;
	[SerializeField]
	private GameObject prefab;
	[SerializeField]
	private List<BCGiftListItem> giftList;
	[SerializeField]
	private Transform[] _giftPage;

	public BCGiftListItem currentGift;
	public sbyte	userSeat;
	public sbyte	targetSeat;

	bool bIsFirst = true ;
    /// <summary>
    /// This must match both the pool size and the giftList length, because both loops index them
    /// from 0 to 43.
    /// </summary>
    const int maxGiftNum = 44;

	void OnDestroy()
	{
		for (int idx = 0 ; idx < maxGiftNum ; idx++ ) {
			
			Debug.Log(idx + " , " + giftList[idx].gameObject.name);
			LobbyManager.Instance._listBCGiftPool[idx] = giftList[idx].gameObject;
			LobbyManager.Instance._listBCGiftPool[idx].transform.parent = LobbyManager.Instance.goObjectPool.transform;
			LobbyManager.Instance._listBCGiftPool[idx].SetActive(false);
			
		}
	}
	
	public void InitGift(sbyte userSeatNum) 
	{
		int level = GlobalData.g_bLevel;
		userSeat = userSeatNum;

		if(bIsFirst)
		{
			for(int i = 0 ; i <  maxGiftNum ; i++ )
			{
				Debug.Log( (i+1) + "'th gift!");
				giftList[i] = LobbyManager.Instance._listBCGiftPool[i].GetComponent<BCGiftListItem>();

				// Integer division assigns pages: items 0–20 go to page 0, items 21–41 to page 1
				// and items 42–43 to page 2.
				LobbyManager.Instance._listBCGiftPool[i].transform.parent = _giftPage[i/21].transform;

				giftList[i].transform.localScale = Vector3.one;
				giftList[i].transform.localPosition = Vector3.zero;
			}
			
			int idx = 0;
			foreach (BCGiftListItem item in giftList) {
				
				item.SetGift(idx);
				item.sprite.depth = idx;
				item.gameObject.SetActive(true);
				item.gameObject.name = (idx + 1).ToString();
				item.callback = OnClickGiftItem;
				
				// Each page is a grid of 3 rows by 7 columns, spaced 81 apart horizontally and 92
				// vertically. For example, idx 30 gives page slot 9, which is row 1, column 2, at
				// position (-82, 13).
				int page_idx = idx % 21;
				int x_idx = page_idx / 7;
				int y_idx = page_idx % 7;
				
				Vector3 itemPos = new Vector3(-244+y_idx*81, 105-x_idx*92, 0);
				
				item.transform.localPosition = itemPos;
				
				idx++;
				
			}
			
			bIsFirst = false;
		}
		
		foreach (BCGiftListItem item in giftList) {
			
			// This runs on every call, so the level read from GlobalData at call time decides
			// which items get blinded.
			if(level < item.levelLimit)
				item.BlindGift();
		}
		
		// Clearing the selection makes Send do nothing until an item is clicked.
		currentGift = null;
	}
	
                            
    private void OnClickExit()
    {
        gameObject.SetActive(false);

    }
	
	private void OnClickSend()
	{
		if( currentGift == null)
		{
			return;
		}
		
		MPCS_PresentSendReq packet = new MPCS_PresentSendReq();
		packet.cToSeat = targetSeat;
		packet.cFromSeat = userSeat;
		// giftName must be a numeric string, otherwise int.Parse throws.
		packet.nPresentCode = int.Parse(currentGift.giftName);
		packet.HWord = FPPacket.HPD_EVENT;
		packet.LWord = FPPacket.MPCS_PRESENT_SEND_REQ_TAG;
		NetworkManager.SendPacketToGame(packet);
		Debug.Log("send present packet !" + packet.wKeyIndex);

		gameObject.SetActive(false);
	}
	
	private void OnClickGiftItem(BCGiftListItem item)
	{
		currentGift = item;
		Debug.Log("current Gift Item is : " + item.gameObject.name);
	}


}
