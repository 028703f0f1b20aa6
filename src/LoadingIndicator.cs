/*
 * Loading indicator that is created from a Resources prefab under a parent, in either tk2d or NGUI
 * mode. It cycles dot strings every half second until Text shows a result instead. CreateBase does
 * the shared setup. Create and CreateShort then start the animation through done, and CreateShort
 * first switches to plain dots.
 */
using System;
using System.Collections;
using UnityEngine;

public class LoadingIndicator : MonoBehaviour
{
	int								loading 			= 0;
	string[]						loadingStrings		= new string[] {"Loading", "Loading.", "Loading..", "Loading...",};


	public bool						isTk2d				= false;

	public tk2dTextMesh				textMesh			= null;
	public UILabel					uiLabel				= null;

	public N_SysFontText			nguiTextResult		= null;
	public SysFontText				tk2dTextResult		= null;

	public static LoadingIndicator Create(Transform parent, bool isTk2d, Vector3 pos)
	{
		LoadingIndicator indicator = CreateBase(parent, isTk2d, pos);
		if (indicator != null)
			indicator.done();

		return indicator;

	}
	static LoadingIndicator CreateBase(Transform parent, bool isTk2d, Vector3 pos)
	{
		// An existing child named LoadingIndicator is reused only if its mode and position match;
		// otherwise null is returned and callers must handle it.
		if (parent.Find("LoadingIndicator"))
			{
			Debug.Log("indicator already created");
			LoadingIndicator it = parent.Find("LoadingIndicator").GetComponent<LoadingIndicator>();
			if( it.isTk2d == isTk2d && it.transform.localPosition == pos)
				{
				return it;
				}
			else
				{
				return null;
				}
			}
		GameObject indicatorObj = (GameObject) GameObject.Instantiate(Resources.Load<GameObject>("LoadingIndicator"));
		// The fixed name is what later calls look up to find this indicator.
		indicatorObj.name = "LoadingIndicator";
		LoadingIndicator indicator = indicatorObj.GetComponent<LoadingIndicator>();
		indicatorObj.transform.parent = parent;
		indicatorObj.transform.localScale = Vector3.one;
		indicatorObj.transform.localPosition = pos;

		indicator.isTk2d = isTk2d;

		if (isTk2d)
			{
			indicator.textMesh.text = String.Empty;
			indicator.textMesh.gameObject.SetActive(true);
			indicator.uiLabel.gameObject.SetActive(false);
			indicator.tk2dTextResult.gameObject.SetActive(false);
			indicator.nguiTextResult.gameObject.SetActive(false);

			//set Layer
			indicatorObj.layer = parent.gameObject.layer;
			indicator.textMesh.gameObject.layer = indicatorObj.layer;
			indicator.tk2dTextResult.gameObject.layer = indicatorObj.layer;
			}
		else
			{
			indicator.textMesh.gameObject.SetActive(false);
			indicator.uiLabel.text = String.Empty;
			indicator.uiLabel.gameObject.SetActive(true);
			//set Depth
			UIWidget widget = parent.gameObject.GetComponent<UIWidget>();
			if (widget != null)
				{
				// Draws one above the parent widget, so parent depth 5 gives 6, or uses 1 without
				// a widget.
				indicator.uiLabel.depth = widget.depth + 1;
				indicator.nguiTextResult.gameObject.GetComponent<UITexture>().depth = widget.depth + 1;
				}	
			else
				{
				indicator.uiLabel.depth = 1;
				indicator.nguiTextResult.gameObject.GetComponent<UITexture>().depth = 1;
				}
			indicatorObj.layer = parent.gameObject.layer;
			indicator.uiLabel.gameObject.layer = indicatorObj.layer;
			indicator.nguiTextResult.gameObject.layer = indicatorObj.layer;

			indicator.tk2dTextResult.gameObject.SetActive(false);
			indicator.nguiTextResult.gameObject.SetActive(false);
			}

		Debug.Log("LoadingIndicator created ... ");

		return indicator;

	}

	public static LoadingIndicator CreateShort(Transform parent, bool isTk2d, Vector3 pos)
	{
		LoadingIndicator indicator = CreateBase(parent, isTk2d, pos);
		if (indicator != null)
			{
			indicator.setShort();
			indicator.done();
			}

		return indicator;
	}

	public string Text
	{
		get
			{
			if (isTk2d)
				return tk2dTextResult.Text;
			else
				return nguiTextResult.Text;
			}
		set
			{
			if (isTk2d)
				{
				tk2dTextResult.Text = value;

				// A non-empty value replaces the animation with the result text; an empty value
				// brings the animation back.
				if (String.IsNullOrEmpty(value))
					{
					textMesh.gameObject.SetActive(true);
					tk2dTextResult.gameObject.SetActive(false);
					}
				else
					{
					textMesh.gameObject.SetActive(false);
					tk2dTextResult.gameObject.SetActive(true);
					}
				}
			else
				{
				nguiTextResult.Text = value;
				if (String.IsNullOrEmpty(value))
					{
					uiLabel.gameObject.SetActive(true);
					nguiTextResult.gameObject.SetActive(false);
					}
				else
					{
					uiLabel.gameObject.SetActive(false);
					nguiTextResult.gameObject.SetActive(true);
					}
				}
			}
	}

	public void done()
	{
		this.gameObject.SetActive(true);

		// Stops any previous chain so only one animation loop runs.
		StopAllCoroutines();
		StartCoroutine(update());
	}

	public void setShort()
	{
		// With three strings the next step wraps by modulo 3, so an index left from four strings
		// still lands in range.
		loadingStrings = new string[3];
		loadingStrings[0] = ".";
		loadingStrings[1] = "..";
		loadingStrings[2] = "...";

		if (isTk2d)
			this.textMesh.transform.localPosition = new Vector3(-15, 0, 0);
	}

	IEnumerator update()
	{
		yield return new WaitForSeconds(0.5f);

		// With four strings the index runs 0, 1, 2, 3, 0. While a result is shown both animated
		// labels are inactive, so the index advances without being drawn.
		loading = (loading + 1) % loadingStrings.Length;

		if (this.textMesh.gameObject.activeSelf)
			this.textMesh.text = loadingStrings[loading];
		else if (this.uiLabel.gameObject.activeSelf)
			this.uiLabel.text = loadingStrings[loading];

		// Starts the next step as a new coroutine instead of looping, which keeps the chain going
		// until StopAllCoroutines or deactivation.
		StartCoroutine(update());
	}
}
