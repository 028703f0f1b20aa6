using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The chips bet on one blackjack hand: a stack built from the table's chip values for the total,
/// and the amount label.
/// </summary>
public class BJBetChipBundle : MonoBehaviour
{
	// One chip; its sprite is picked by the chip's value index.
	public Transform chipPre;
	public string[] chipSpriteNames;
	public tk2dTextMesh amountTxt;
	// The distance from one chip of the stack to the next.
	public Vector3 chipStep;

	long total;
	List<Transform> chips = new List<Transform>();
	Transform nextPos;

	public long Total
	{
		get { return total; }
	}

	// A chip may go on the hand while the hand stays within the table's maximum bet.
	public bool IsAddable(int chipIdx, long sum)
	{
		long value = BJManager.instance.betChipValues[chipIdx];
		return total + value <= BJManager.instance.n64MaxBet;
	}

	public int Add(int chipIdx)
	{
		SetTotal(total + BJManager.instance.betChipValues[chipIdx]);
		return chips.Count;
	}

	/// <summary>
	/// The stack is rebuilt from the highest chip value down, e.g. values {1,5,25} and 57 give two
	/// 25s, one 5 and two 1s.
	/// </summary>
	public void SetTotal(long p_total)
	{
		total = p_total;
		foreach (Transform chip in chips)
		{
			if (chip != null)
				Destroy(chip.gameObject);
		}
		chips.Clear();

		long rest = total;
		long[] values = BJManager.instance.betChipValues;
		for (int i = values.Length - 1; i >= 0 && rest > 0; i--)
		{
			if (values[i] <= 0)
				continue;
			long cnt = rest / values[i];
			rest -= cnt * values[i];
			for (long c = 0; c < cnt; c++)
			{
				Transform chip = Instantiate(chipPre) as Transform;
				chip.parent = transform;
				chip.localPosition = chipStep * chips.Count;
				chip.localScale = Vector3.one;
				if (i < chipSpriteNames.Length)
					chip.GetComponent<tk2dSprite>().SetSprite(chipSpriteNames[i]);
				chips.Add(chip);
			}
		}
		ShowAmount();
	}

	public void Clear()
	{
		SetTotal(0);
	}

	public void HideAmount()
	{
		amountTxt.gameObject.SetActive(false);
	}

	public void ShowAmount()
	{
		amountTxt.gameObject.SetActive(total > 0);
		amountTxt.text = GameManager.Instance.ToStringMoney(total, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	// A won amount shows on the label over the stake.
	public void GainEffect(long p_gain)
	{
		amountTxt.gameObject.SetActive(true);
		amountTxt.text = "+" + GameManager.Instance.ToStringMoney(p_gain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	// Where the next chip lands: the top of the stack.
	public Transform GetNextPos()
	{
		if (nextPos == null)
		{
			nextPos = new GameObject("nextPos").transform;
			nextPos.parent = transform;
			nextPos.localScale = Vector3.one;
		}
		nextPos.localPosition = chipStep * chips.Count;
		return nextPos;
	}
}
