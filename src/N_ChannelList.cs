/*
 * Handles a scrollable channel panel built on a tk2d scroll area. On each enable, InitPanel sizes
 * the scroll content from a fixed 86-unit row height and the page count. As the content scrolls,
 * the five entries of suitedLabel are each shown only inside their own vertical window of the
 * content offset. setDragPointActive applies coarser thresholds to the "channelList/Content" child
 * and enables scrolling only for one game type. suitedLabel needs at least five entries for these
 * methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class N_ChannelList : MonoBehaviour
{
	private Vector3 itemInitPos = new Vector3(0f, 0f, -0.1f);

	/// <summary>
	/// Rows per page; InitPanel caps the value it uses at 6.
	/// </summary>
	private int countPerPage = 4;

	private int headIndex;

	private int tailIndex;

	public List<Transform> itemPool;

	public tk2dUIScrollableArea scrollArea;

	public Transform contentObj;

	public GameObject[] maskObject;

	public GameObject[] suitedLabel;

	public GameObject socialBonusObject;

	private int maxTailIndex;

	private float renewlength;

	private void OnEnable()
	{
		InitPanel();
	}

	private void InitPanel()
	{
		if (itemPool == null)
		{
			itemPool = new List<Transform>();
		}
		socialBonusObject.SetActive(true);
		// With the 86-unit row and countPerPage 4, ContentLength becomes 344, headIndex 0, and
		// tailIndex and maxTailIndex 3.
		float rowHeight = 86f;
		int firstIndex = 0;
		int visibleCount = Math.Min(countPerPage, 6);
		scrollArea.ContentLength = 0f;
		scrollArea.ContentLength = rowHeight * (float)visibleCount;
		headIndex = firstIndex;
		tailIndex = firstIndex + visibleCount - 1;
		maxTailIndex = tailIndex;
	}

	public void setDragPointActive()
	{
		for (int i = 0; i < suitedLabel.Length; i++)
		{
			suitedLabel[i].SetActive(true);
		}
		// Content y at or above 120 hides labels 0 and 1, y below 10 hides label 4, and between
		// them all five stay on; for example, y = 50 shows all.
		if (gameObject.transform.FindChild("channelList").transform.FindChild("Content").transform.localPosition.y >= 120f)
		{
			suitedLabel[0].SetActive(false);
			suitedLabel[1].SetActive(false);
		}
		else if (gameObject.transform.FindChild("channelList").transform.FindChild("Content").transform.localPosition.y < 10f)
		{
			suitedLabel[4].SetActive(false);
		}
		// Scrolling is enabled only when bGameType is 1.
		if (LobbyManager.Instance.bGameType == 1)
		{
			scrollArea.enabled = true;
		}
		else
		{
			scrollArea.enabled = false;
		}
	}

	public void OnScroll()
	{
		float rowHeight = 86f;
		// Logs only when the pool has items, since the log reads its first and last entries.
		if (itemPool != null && itemPool.Count > 0)
		{
			Debug.Log("CPopGift_GiftBox::OnScroll() ... y = " + contentObj.transform.localPosition.y + " Conetents Len = " + scrollArea.ContentLength + " height = " + rowHeight + "  Visible Area Len = " + scrollArea.VisibleAreaLength + " [0] pos = " + itemPool[0].transform.localPosition.y + " [" + (itemPool.Count - 1) + "] pos = " + itemPool[itemPool.Count - 1].transform.localPosition.y);
		}
		// Each label has a window about 280 units wide, shifted upward for higher indices: label 0
		// shows for -258 < y < 24 and label 4 for 40 < y < 320. For example, y = 100 shows labels
		// 2, 3 and 4.
		float y = contentObj.localPosition.y;
		if (y >= 24f || y <= -258f)
		{
			suitedLabel[0].SetActive(false);
		}
		else
		{
			suitedLabel[0].SetActive(true);
		}
		if (y >= 99f || y <= -182f)
		{
			suitedLabel[1].SetActive(false);
		}
		else
		{
			suitedLabel[1].SetActive(true);
		}
		if (y >= 176f || y <= -110f)
		{
			suitedLabel[2].SetActive(false);
		}
		else
		{
			suitedLabel[2].SetActive(true);
		}
		if (y >= 246f || y <= -35f)
		{
			suitedLabel[3].SetActive(false);
		}
		else
		{
			suitedLabel[3].SetActive(true);
		}
		if (y >= 320f || y <= 40f)
		{
			suitedLabel[4].SetActive(false);
		}
		else
		{
			suitedLabel[4].SetActive(true);
		}
	}

	/// <summary>
	/// Only writes a log line with the current positions; no items are moved.
	/// </summary>
	public void RefreshList()
	{
		if (itemPool != null && itemPool.Count > 0)
		{
			float rowHeight = 86f;
			Debug.Log("CPopGift_GiftBox RefreshList() ... y = " + contentObj.localPosition.y + " Conetents Len = " + scrollArea.ContentLength + " height = " + rowHeight + "  Visible Area Len = " + scrollArea.VisibleAreaLength + " [0] pos = " + itemPool[0].localPosition.y);
		}
	}
}
