/*
 * Shows the quest name in brackets, followed by the shared completion message.
 */
using UnityEngine;

public class PopupQuestComplete : MonoBehaviour {
	public N_SysFontText lblQuestMsg;

	public void SetComplete(string str)
	{
        lblQuestMsg.Text = string.Format("[{0}] {1}", str, StringPack.STRING_QUEST_COMPLETE_MSG);
	}
}
