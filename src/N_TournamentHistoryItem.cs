/*
 * Fills one tournament history row from a JSON entry: "Reward" as formatted money, "GameType" as
 * an icon through the quest icon names, and "Ranking" and "JoinDate" as raw strings.
 */
using UnityEngine;
using SimpleJSON;

public class N_TournamentHistoryItem : MonoBehaviour
{	
	public tk2dTextMesh prizeChip;
	public tk2dSprite gameIcon;
	public tk2dTextMesh rank;
	public tk2dTextMesh dateTxt;
	
	public void setItem(JSONNode p_data) {
		prizeChip.text = GameManager.Instance.ToStringMoney(
			p_data["Reward"].AsLong,
			GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		gameIcon.SetSprite(N_QuestPopItem.GetQuestIconName(p_data["GameType"].AsInt));
		rank.text = p_data["Ranking"].Value;
		dateTxt.text = p_data["JoinDate"].Value;
	}
}
