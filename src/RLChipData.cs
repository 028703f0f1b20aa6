using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// One chip on the roulette board: whose it is, where it is bet and how much. A chip bet on a spot
/// where the seat already has one merges into that chip when it lands. At settlement it flies to
/// the dealer or back to its seat.
/// </summary>
public class RLChipData : MonoBehaviour {

	// The table's chip values, lowest first; they pick the chip picture for an amount.
	public static long[] betValues;
	static string[] chipNames = new string[] { "chip_8", "chip_9", "chip_11", "chip_10", "chip_6" };

	public int seatIndex;
	public byte targetNum;
	public byte bBetType;
	public uint betMoney;
	// The seat's whole bet on this spot, kept on the chip that stays there.
	public uint originBetMoney;
	// The seat's chip already on this spot, if any; this chip merges into it.
	public RLChipData targetChipData;
	public bool isUserGain;

	bool _isHotPlayerBetted;

	/// <summary>
	/// A hot player's chip shows its red background.
	/// </summary>
	public bool isHotPlayerBetted
	{
		get { return _isHotPlayerBetted; }
		set
		{
			_isHotPlayerBetted = value;
			Transform bg = transform.Find("bg");
			if (bg != null)
			{
				bg.gameObject.SetActive(_isHotPlayerBetted);
				bg.GetComponent<tk2dSprite>().color = Color.red;
			}
		}
	}

	/// <summary>
	/// The chip has landed on its spot.
	/// </summary>
	public void onMoveEnd()
	{
		if (targetChipData != null)
		{
			targetChipData.setChipSprite(targetChipData.originBetMoney);
			Destroy(gameObject);
			return;
		}
		setChipSprite(originBetMoney);
	}

	// The picture of the highest chip value the amount reaches.
	void setChipSprite(long p_money)
	{
		if (betValues == null)
			return;
		int index = 0;
		for (int i = 1; i < betValues.Length && i < chipNames.Length; i++)
		{
			if (p_money >= betValues[i])
				index = i;
		}
		tk2dSprite chipSprite = GetComponent<tk2dSprite>();
		chipSprite.spriteId = chipSprite.GetSpriteIdByName(chipNames[index]);
	}

	public void moveToDealer()
	{
		RouletteManager manager = FindObjectOfType<RouletteManager>();
		Vector3 dealerPos = manager.dealerAni.transform.position;
		transform.parent = null;
		HotweenAnimation.MoveTo(transform, new Vector3(dealerPos.x, dealerPos.y, transform.position.z), 0.05f, 0.5f, EaseType.EaseInStrong, null);
		Destroy(gameObject, 0.6f);
	}

	public void moveToUser()
	{
		RouletteManager manager = FindObjectOfType<RouletteManager>();
		transform.parent = manager.userProfiles[seatIndex];
		HotweenAnimation.MoveTo(transform, new Vector3(0f, 0f, -0.001f), 0.05f, 0.5f, EaseType.EaseInStrong, null);
		Destroy(gameObject, 0.6f);
	}
}
