using UnityEngine;
using System.Collections;

/// <summary>
/// One download (a text, API answer or texture by URL). Start begins it, or begins it again after
/// a failure (MessageBox's OK does that); when it ends the callback gets the item with its status
/// and what came back.
/// </summary>
public class CDownManagerItem
{
	public delegate void DownManagerCallback(CDownManagerItem item);

	public EDownManagerType		type;
	public EDownManagerStatus	status = EDownManagerStatus.NONE;
	public string				url;
	public string				text;
	public Texture2D			texture;
	public string				error;

	private DownManagerCallback	callback;

	public CDownManagerItem(EDownManagerType type, string url, DownManagerCallback callback)
	{
		this.type = type;
		this.url = url;
		this.callback = callback;
	}

	public void Start()
	{
		// Not restarted while downloading
		if (status == EDownManagerStatus.DOWNLOADING)
			return;

		status = EDownManagerStatus.DOWNLOADING;
		AndroidManager.Instance.StartCoroutine(Download());
	}

	IEnumerator Download()
	{
		WWW www = new WWW(url);
		yield return www;

		error = www.error;
		if (string.IsNullOrEmpty(www.error))
		{
			if (type == EDownManagerType.TEXTURE2D || type == EDownManagerType.TEXTURE2D_FORCEDOWN)
				texture = www.texture;
			else
				text = www.text;

			status = EDownManagerStatus.SUCCESS;
		}
		else
		{
			status = EDownManagerStatus.FAIL;
		}
		www.Dispose();

		if (callback != null)
			callback(this);
	}
}
