// Stand-in for the web view plug-in's WebViewObject: keeps its URL, margins and visibility; shows nothing and loads nothing, so no page ever calls back.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	private Action<string> m_CallFromJS;
	private bool m_Transparent;
	private int m_Left, m_Top, m_Right, m_Bottom;
	private bool m_Visible;
	private string m_Url;

	public void Init(Action<string> cb, bool transparent)
	{
		m_CallFromJS = cb;
		m_Transparent = transparent;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		m_Left = left;
		m_Top = top;
		m_Right = right;
		m_Bottom = bottom;
	}

	public void SetVisibility(bool v)
	{
		m_Visible = v;
	}

	public void LoadURL(string url)
	{
		m_Url = url;
	}
}
