using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One bet spot of the roulette board: its bet type and target number, the numbers it covers, and
/// the chips bet on it (one entry per seat). A tap on it bets the selected chip there.
/// </summary>
public class RLBetArea : MonoBehaviour {

	public byte targetNum;
	public byte bBetType;
	// The numbers this spot covers, e.g. every red number for the red spot.
	public byte[] nearAreas;
	public List<RLChipData> chipDataList = new List<RLChipData>();

	RouletteManager rouletteManager;

	void Start()
	{
		rouletteManager = FindObjectOfType<RouletteManager>();
		tk2dUIItem uiItem = GetComponent<tk2dUIItem>();
		if (uiItem != null)
			uiItem.OnClick += onClickArea;
	}

	// The spot's size on the board, within which chips are scattered.
	public Vector2 boundarySize
	{
		get { return GetComponent<Collider>().bounds.size; }
	}

	public RLChipData getChipData(int p_seatIndex)
	{
		foreach (RLChipData chipData in chipDataList)
		{
			if (chipData != null && chipData.seatIndex == p_seatIndex)
				return chipData;
		}
		return null;
	}

	void onClickArea()
	{
		if (rouletteManager.isBetable())
			rouletteManager.betToBtn(this, GlobalData.g_bMySeat, transform);
	}
}
