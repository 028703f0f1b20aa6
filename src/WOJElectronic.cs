/*
 * Drives a display board of payout multipliers and jackpot shares, with a front panel (betInfo)
 * and a back panel (betInfoBack) that take turns on screen. initBetInfo fills both panels from a
 * server value array, and UpdateJackpotMoney refreshes only the jackpot amounts. initRotation
 * plays two board animations from aniNames before revealing one panel. ShowPartsAni swaps
 * individual entries for highlight objects, and HideAllPartsAni restores them.
 */
using System.Collections;
using UnityEngine;

public class WOJElectronic : MonoBehaviour
{
	private WOJManager wwManager;

	public GameObject betInfoParent;

	public GameObject betInfoBackParent;

	public Spine.Unity.SkeletonAnimation[] partsAnis;

	public Spine.Unity.SkeletonAnimation ani;

	public Spine.Unity.SkeletonAnimation topDisplayAni;

	/// <summary>
	/// Indexed by StartAnimation; initAnimation relies on index 12 to pick the front panel.
	/// </summary>
	private string[] aniNames = new string[16]
	{
		"jackpot_cherry", "jackpot_apple", "jackpot_lemon", "jackpot_bar", "jackpot_bar2", "jackpot_dia", "jackpot_bell", "jackpot_jackpot", "monster_any", "monster_jackpot",
		"monster_mega_jackpot", "monster_monster_jackpot", "rotation_2", "rotation_1", "jackpot_display", "monster_display"
	};

	public GameObject[] betInfo;

	public GameObject[] betInfoBack;

	/// <summary>
	/// Front panel visible and back hidden at start; initAnimation changes this later.
	/// </summary>
	private void Start()
	{
		betInfoParent.SetActive(true);
		betInfoBackParent.SetActive(false);
	}

	private void Update()
	{
	}

	private void Awake()
	{
		wwManager = Object.FindObjectOfType<WOJManager>();
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// Each jackpot amount is the pool scaled by bet over max bet and by a percentage, computed in
	/// float and then truncated. For example, pool 1,000,000, bet 50 of max 100 and percent 20 give
	/// 1,000,000 × 0.5 × 0.2 = 100,000.
	/// </summary>
	public void UpdateJackpotMoney(long jMoney)
	{
		// This line shows the pool share for symbolBetArr[10].
		long value = (long)((float)wwManager.CurrentJackpotMoney * ((float)wwManager.objManager.getBetChip() / (float)wwManager.objManager.getMaxBet()) * ((float)wwManager.symbolBetArr[10] / 100f));
		betInfoBack[0].GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.ToStringMoney(value);
		long value2 = (long)((float)wwManager.CurrentJackpotMoney * ((float)wwManager.objManager.getBetChip() / (float)wwManager.objManager.getMaxBet()) * ((float)wwManager.symbolBetArr[7] / 100f));
		betInfo[7].GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.ToStringMoney(value2);
		long value3 = (long)((float)wwManager.CurrentJackpotMoney * ((float)wwManager.objManager.getBetChip() / (float)wwManager.objManager.getMaxBet()) * ((float)wwManager.symbolBetArr[7] / 100f));
		betInfoBack[1].GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.ToStringMoney(value3);
		long value4 = (long)((float)wwManager.CurrentJackpotMoney * ((float)wwManager.objManager.getBetChip() / (float)wwManager.objManager.getMaxBet()) * ((float)wwManager.symbolBetArr[8] / 100f));
		betInfoBack[2].GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.ToStringMoney(value4);
		long value5 = (long)((float)wwManager.CurrentJackpotMoney * ((float)wwManager.objManager.getBetChip() / (float)wwManager.objManager.getMaxBet()) * ((float)wwManager.symbolBetArr[9] / 100f));
		betInfoBack[3].GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.ToStringMoney(value5);
	}

	/// <summary>
	/// values must hold at least 11 entries and one per betInfo slot. Front slots show "x N",
	/// except slot 7, which shows a jackpot share from values[7], and slot 8, which stays hidden
	/// until ShowPartsAni(7). Back slots 0 to 3 take shares from values[10], [7], [8] and [9]; any
	/// further back slots are left unchanged.
	/// </summary>
	public void initBetInfo(uint[] values)
	{
		for (int i = 0; i < betInfo.Length; i++)
		{
			if (i == 7)
			{
				long value = (long)((float)wwManager.CurrentJackpotMoney * ((float)wwManager.objManager.getBetChip() / (float)wwManager.objManager.getMaxBet()) * ((float)values[7] / 100f));
				betInfo[i].GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.ToStringMoney(value);
			}
			else if (i == 8)
			{
				betInfo[i].gameObject.SetActive(false);
			}
			else
			{
				betInfo[i].GetComponent<tk2dTextMesh>().text = string.Format("{0}{1}", "x ", values[i]);
			}
		}
		for (int j = 0; j < betInfoBack.Length; j++)
		{
			if (j == 0)
			{
				long value2 = (long)((float)wwManager.CurrentJackpotMoney * ((float)wwManager.objManager.getBetChip() / (float)wwManager.objManager.getMaxBet()) * ((float)values[10] / 100f));
				betInfoBack[j].GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.ToStringMoney(value2);
			}
			else if (j == 1)
			{
				long value3 = (long)((float)wwManager.CurrentJackpotMoney * ((float)wwManager.objManager.getBetChip() / (float)wwManager.objManager.getMaxBet()) * ((float)values[7] / 100f));
				betInfoBack[j].GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.ToStringMoney(value3);
			}
			else if (j == 2)
			{
				long value4 = (long)((float)wwManager.CurrentJackpotMoney * ((float)wwManager.objManager.getBetChip() / (float)wwManager.objManager.getMaxBet()) * ((float)values[8] / 100f));
				betInfoBack[j].GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.ToStringMoney(value4);
			}
			else if (j == 3)
			{
				long value5 = (long)((float)wwManager.CurrentJackpotMoney * ((float)wwManager.objManager.getBetChip() / (float)wwManager.objManager.getMaxBet()) * ((float)values[9] / 100f));
				betInfoBack[j].GetComponent<tk2dTextMesh>().text = string.Empty + GameManager.Instance.ToStringMoney(value5);
			}
		}
	}

	public void initRotation(int a, int b)
	{
		StartCoroutine(initAnimation(a, b));
	}

	/// <summary>
	/// Both panels are hidden while the two animations play 1.5 s apart; afterwards the front panel
	/// appears only when a is 12, otherwise the back one does.
	/// </summary>
	private IEnumerator initAnimation(int a, int b)
	{
		betInfoParent.SetActive(false);
		betInfoBackParent.SetActive(false);
		StartAnimation(a);
		yield return new WaitForSeconds(1.5f);
		StartAnimation(b);
		if (a == 12)
		{
			betInfoParent.SetActive(true);
		}
		else
		{
			betInfoBackParent.SetActive(true);
		}
	}

	/// <summary>
	/// aniIdx must fall within aniNames (0 to 15).
	/// </summary>
	public void StartAnimation(int aniIdx, bool isLoop = false)
	{
		string animationName = aniNames[aniIdx];
		ani.state.SetAnimation(0, animationName, false);
	}

	/// <summary>
	/// Index 7 swaps front slot 7 for slot 8; 8 to 11 hide back slot aniIdx − 8 and show its
	/// sibling named "9", e.g. 10 hides betInfoBack[2]. Every index then shows partsAnis[aniIdx],
	/// so partsAnis needs at least aniIdx + 1 entries.
	/// </summary>
	public void ShowPartsAni(int aniIdx)
	{
		if (aniIdx == 7)
		{
			betInfo[7].gameObject.SetActive(false);
			betInfo[8].gameObject.SetActive(true);
		}
		else if (aniIdx == 8)
		{
			betInfoBack[0].gameObject.SetActive(false);
			betInfoBack[0].transform.parent.FindChild("9").gameObject.SetActive(true);
		}
		else if (aniIdx == 9)
		{
			betInfoBack[1].gameObject.SetActive(false);
			betInfoBack[1].transform.parent.FindChild("9").gameObject.SetActive(true);
		}
		else if (aniIdx == 10)
		{
			betInfoBack[2].gameObject.SetActive(false);
			betInfoBack[2].transform.parent.FindChild("9").gameObject.SetActive(true);
		}
		else if (aniIdx == 11)
		{
			betInfoBack[3].gameObject.SetActive(false);
			betInfoBack[3].transform.parent.FindChild("9").gameObject.SetActive(true);
		}
		partsAnis[aniIdx].gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides only the highlight; the slot swapped in by ShowPartsAni stays until HideAllPartsAni.
	/// </summary>
	public void HidePartsAni(int aniIdx)
	{
		partsAnis[aniIdx].gameObject.SetActive(false);
	}

	/// <summary>
	/// Undoes every ShowPartsAni swap at once; assumes betInfoBack has at least 4 slots, each with
	/// a sibling named "9".
	/// </summary>
	public void HideAllPartsAni()
	{
		betInfo[8].gameObject.SetActive(false);
		betInfo[7].gameObject.SetActive(true);
		for (int i = 0; i < 4; i++)
		{
			betInfoBack[i].gameObject.SetActive(true);
			betInfoBack[i].transform.parent.FindChild("9").gameObject.SetActive(false);
		}
		for (int j = 0; j < partsAnis.Length; j++)
		{
			partsAnis[j].gameObject.SetActive(false);
		}
	}
}
