/*
 * Base MonoBehaviour that holds the scaled screen size and edge anchors, tracks current and
 * previous panels, and declares virtual packet hooks, plus static lookup, number-formatting and
 * random helpers.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

//! @brief 게임 매니저
//! @remarks 참조할 수 있는 클래스
public class Manager : MonoBehaviour
{
	public float scale_x;
	public float scale_y;

	public float leftPos;
	public float rightPos;
	public float topPos;
	public float bottomPos;
	public float scaledWidth;
	public float scaledHeight;

	public int baseWidth = 1280;
	public int baseHeight = 720;

	public UIPanelBase m_currentPanel;
	public UIPanelBase m_prevPanel;

	public void SetAnchorsPosition()
	{
		// Uses scaledWidth and scaledHeight, so call SetScaledScreenSize first; with scale 1 and
		// the 1280x720 base, left is -640, right 640, top 360, bottom -360.
		leftPos = -(scaledWidth / 2);
		rightPos = scaledWidth / 2;
		topPos = scaledHeight / 2;
		bottomPos = -(scaledHeight / 2);
	}

	public void SetScaledScreenSize()
	{
		scaledWidth = baseWidth * scale_x;
		scaledHeight = baseHeight * scale_y;
	}

	public static GameObject FindGameObject(string name) {
		// FindObjectsOfTypeAll also returns inactive objects; the scan is linear and the first
		// exact name match wins, else null.
		GameObject[] objs = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
		
		foreach(GameObject obj in objs)
		{
			if(obj.name.Equals(name))
				return obj;
		}

		return null;
	}

	public virtual void OnPacket (object pck)
	{
		Debug.Log ("Manager's on packet");
	}	

	public virtual void OnQuickPacket(object pck)
	{
	}

	public virtual void SetCallback()
	{
	}
	
	public static string Int2StrWithComma(int n)
	{
		// Groups thousands with commas and keeps at least one digit: 1234567 gives 1,234,567 and 0
		// gives 0.
		return string.Format("{0:#,###0}", n);
	}

	public static string Long2StrWithComma(long n)
	{
		return string.Format("{0:#,###0}", n);
	}

	public static string MakeOnlyNumberString(string str)
	{
		return System.Text.RegularExpressions.Regex.Replace(str, "[^0-9]", "");
	}

	/// <summary>
	/// Splits n into a whole part and the next two truncated digits, dropping trailing zeros:
	/// 1,234,567,890 gives 1.23M, 1,200,000,000 gives 1.2M, 2,500,000 gives 2.5K, 1,500 gives 1.5
	/// and 999 gives 0.99; below 1000 both decimals are always printed, so 5 gives 0.00.
	/// </summary>
	public static string Long2KMMoney(long n)
	{
		string strRes = string.Empty;

		//! 10억 이상 => M
		if(n >= 1000000000)
		{
			long nM = n / 1000000000;
			n -= (nM * 1000000000);
			long nHundredM = n / 100000000;
			n -= (nHundredM * 100000000);
			long nOverHundredM = n / 10000000;
			if(nOverHundredM == 0 && nHundredM != 0)
				strRes = Manager.Long2StrWithComma(nM) + "." + nHundredM.ToString();
			else if(nOverHundredM == 0 && nHundredM == 0)
				strRes = Manager.Long2StrWithComma(nM);
			else
				strRes = Manager.Long2StrWithComma(nM) + "." + nHundredM.ToString() + nOverHundredM.ToString();
			strRes += "M";
		}
		//! 100만 이상 10억 미만 => K
		else if(n >= 1000000 && n < 1000000000)
		{
			long nK = n / 1000000;
			n -= (nK * 1000000);
			long nHundredK = n / 100000;
			n -= (nHundredK * 100000);
			long nOverHundredK = n / 10000;
			if(nOverHundredK == 0 && nHundredK != 0)
				strRes = nK.ToString() + "." + nHundredK.ToString();
			else if(nOverHundredK == 0 && nHundredK == 0)
				strRes = nK.ToString();
			else
				strRes = nK.ToString() + "." + nHundredK.ToString() + nOverHundredK.ToString();
			strRes += "K";
		}
		//! 천이상 백만미만
		else if(n >= 1000 && n < 1000000)
		{
			long nK = n / 1000;
			n -= (nK * 1000);
			int nHundred = (int)(n / 100);
			n -= (nHundred * 100);
			int nOverHundred = (int)(n / 10);
			if(nOverHundred == 0 && nHundred != 0)
				strRes = nK.ToString() + "." + nHundred.ToString();
			else if(nOverHundred == 0 && nHundred == 0)
				strRes = nK.ToString();
			else
				strRes = nK.ToString() + "." + nHundred.ToString() + nOverHundred.ToString();
		}
		//! 천미만
		else if(n < 1000)
		{
			int nHundred = (int)(n / 100);
			n -= (nHundred * 100);
			int nOverHundred = (int)(n / 10);
			strRes = "0." + nHundred.ToString() + nOverHundred.ToString();
		}

		return strRes;
	}

	public static int Rand(int min, int max)
	{
		// Integer Range excludes max, so Rand(1, 3) returns 1 or 2.
		return Random.Range(min, max);
	}
}
