/*
 * Populates the quest popup from QuestManager and selects one quest's reward view.
 * OnUpdateQuestList activates one row per quest found, takes the first incomplete quest as the
 * initial selection, then shows its reward. ShowReward disables the chosen row's button,
 * re-enables the others and sends that row's quest to goReward.
 */
using UnityEngine;

public class SetQuestPop : MonoBehaviour
{
	public GameObject[] goQuestList;
	public GameObject goReward;
	public Transform myTrans;
	public UILabel labelActiveCnt;

	private int iSelectQuest;
	private bool bSelete;

	public Transform transActive;

	void Awake()
	{
		myTrans = transform;
	}

	void OnEnable()
	{
	}

	public void OnUpdateQuestList()
	{
		int questCount = QuestManager.Instance.QuestCount;
		for (int i = 0; i < questCount; i++)
		{
			// Quest indexes start at 1 while rows start at 0. If every quest is complete,
			// iSelectQuest keeps its earlier value, which is 0 at first.
			QuestList quest = QuestManager.Instance.FindQuestIndex(i + 1);
			if (quest != null)
			{
				goQuestList[i].SetActive(true);
				goQuestList[i].SendMessage("SetQuest", quest);
				if (!quest.bComplete && !bSelete)
				{
					iSelectQuest = i;
					bSelete = true;
				}
			}
		}

		labelActiveCnt.text = string.Format("{0} [21d3ff]/ 40[-]", LobbyManager.Instance.GetActiveFriendCnt());
		ShowReward(goQuestList[iSelectQuest]);
	}

	public void ShowReward(GameObject go)
	{
		for (int i = 0; i < goQuestList.Length; i++)
		{
			goQuestList[i].GetComponent<UIButton>().isEnabled = true;
		}
		go.GetComponent<UIButton>().isEnabled = false;

		// Each row's GameObject name must be a quest index that parses as a ushort.
		QuestList quest = QuestManager.Instance.FindQuestIndex(ushort.Parse(go.name));
		if (quest != null)
		{
			goReward.SendMessage("ShowReward", quest);
		}
	}

	public void ClosePopUp()
	{
		PopupManager.Instance.ClosePanelPopup(myTrans.gameObject);
	}
}
