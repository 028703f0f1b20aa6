/*
 * Fills one quest row or the quest reward panel. SetQuest writes the index, a game-type prefix and
 * the quest name, and swaps the check and bar sprites by completion. ShowReward fills the detail
 * labels and the active friend count. HideReward hides the panel and re-enables every row button
 * under goQuestList.
 */
using UnityEngine;

public class SetQuestList : MonoBehaviour
{
	public UILabel labelQuestNum;
	public N_SysFontText labelQuestName;
	public N_SysFontText labelContents;
	public UIPanel panel;
	public UILabel labelQuestIndex;
	public UILabel labelActiveFriend;
	public UILabel labelReward;
	public UISprite spriteQuestCheck;
	public UISprite spriteQuestBar;
	public GameObject goQuestList;

	private UIButton BtnQuestList;

	void Awake()
	{
		// Replaces whatever panel was assigned in the inspector with this object's own UIPanel.
		panel = transform.GetComponent<UIPanel>();
		BtnQuestList = transform.GetComponent<UIButton>();
	}

	public void SetQuest(QuestList _list)
	{
		labelQuestNum.text = _list.iIndex.ToString();
		switch (_list.iGameType)
		{
			case 51:
				labelQuestName.Text = StringPack.STRING_SETQUESTLIST_BACCARAT;
				break;
			case 1:
				labelQuestName.Text = StringPack.STRING_SETQUESTLIST_HOLDEM;
				break;
			case 52:
				labelQuestName.Text = StringPack.STRING_SETQUESTLIST_HERO;
				break;
			case 62:
				labelQuestName.Text = StringPack.STRING_SETQUESTLIST_CLASSIC;
				break;
		}
		labelQuestName.Text += _list.sQuestName;

		if (_list.bComplete)
		{
			spriteQuestCheck.spriteName = "popup_quest_Bar_complete_check";
			BtnQuestList.normalSprite = "gamelist_bar_suited_bg_940";
		}
		else
		{
			spriteQuestCheck.spriteName = "popup_quest_Bar_normal_check";
			BtnQuestList.normalSprite = "gamelist_bar_bg_940";
		}
	}

	public void ShowReward(QuestList _list)
	{
		labelQuestNum.text = _list.iIndex.ToString();
		labelQuestName.Text = _list.sQuestName;
		labelContents.Text = _list.sQuestContents;
		labelReward.text = GameManager.Instance.ToStringMoney(_list.iRewardCnt, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		labelActiveFriend.text = LobbyManager.Instance.GetActiveFriendCnt().ToString();
	}

	public void HideReward()
	{
		panel.alpha = 0f;
		panel.gameObject.SetActive(false);
		for (int i = 0; i < goQuestList.transform.childCount; i++)
		{
			goQuestList.transform.GetChild(i).GetComponent<UIButton>().isEnabled = true;
		}
	}

	public void SetComplete(string str)
	{
		labelQuestIndex.text = "[ " + str + " ]";
	}
}
