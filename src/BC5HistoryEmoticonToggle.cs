using UnityEngine;

/// <summary>
/// The baccarat side panel that shows either the result history or the emoticon list: the
/// history button flips between them, and leaving the seat brings the history back.
/// </summary>
public class BC5HistoryEmoticonToggle : MonoBehaviour {
	[SerializeField]
	private GameObject historyContents;
	[SerializeField]
	private GameObject emoticonContents;

	private bool isHistoryShown = true;

	/// <summary>
	/// p_isToggle flips the panel; false shows it again as it is.
	/// </summary>
	public void ToggleContents(bool p_isToggle)
	{
		if (p_isToggle)
			isHistoryShown = !isHistoryShown;
		historyContents.SetActive(isHistoryShown);
		emoticonContents.SetActive(!isHistoryShown);
	}

	public void ShowHistoryList()
	{
		isHistoryShown = true;
		ToggleContents(false);
	}
}
