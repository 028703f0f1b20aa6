using UnityEngine;

/// <summary>
/// The top menu's event popup (Resources "Atlas/Event/PopupEvent"). It holds one child per
/// language, named as ClientInfo.GetLanguageName gives it ("eng", "chn", "jpn"); SetLanguage
/// shows the user's and hides the others, English when the user's is not there.
/// </summary>
public class PopupEvent : MonoBehaviour
{
	public void SetLanguage()
	{
		string language = ClientInfo.Instance.GetLanguageName();
		if (transform.Find(language) == null)
			language = "eng";

		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.name == "eng" || child.name == "chn" || child.name == "jpn")
				child.gameObject.SetActive(child.name == language);
		}
	}
}
