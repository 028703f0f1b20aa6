using UnityEngine;
using System.Collections;

/// <summary>
/// Writes a money amount into the UILabel on the same object, formatted by the label type, and
/// can count it up or down to a new amount over time.
/// </summary>
public class N_UILabelSetter : MonoBehaviour {
	public long originalValue;
	GameManager.eMoneyPrintType printType = GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL;
	long _value;
	UILabel label;

	public long longValue
	{
		get {
			return _value;
		}
		set {
			_value = value;
			if(label == null)
				label = GetComponent<UILabel>();
			label.text = GameManager.Instance.ToStringMoney(_value, printType);
		}
	}

	/// <summary>
	/// pType is a GameManager.eMoneyPrintType value; it applies from the next amount set.
	/// </summary>
	public void setLabelType(int pType)
	{
		printType = (GameManager.eMoneyPrintType)pType;
	}

	public void setLabelLong(long p_value)
	{
		StopAllCoroutines();
		longValue = p_value;
	}

	public void setLabelLongWithOrigin(long p_value)
	{
		originalValue = p_value;
		setLabelLong(p_value);
	}

	/// <summary>
	/// Counts from the amount shown now to p_value over p_duration seconds, after p_delay
	/// seconds. A new call stops the count still running and starts from where it stopped.
	/// </summary>
	public void setLabelLongTextTween(long p_value, float p_delay, float p_duration)
	{
		StopAllCoroutines();
		originalValue = p_value;
		if(!gameObject.activeInHierarchy) {
			longValue = p_value;
			return;
		}
		StartCoroutine(countTo(longValue, p_value, p_delay, p_duration));
	}

	IEnumerator countTo(long p_from, long p_to, float p_delay, float p_duration)
	{
		if(p_delay > 0f)
			yield return new WaitForSeconds(p_delay);

		float elapsed = 0f;
		while(elapsed < p_duration) {
			longValue = p_from + (long)((p_to - p_from) * (double)(elapsed / p_duration));
			yield return null;
			elapsed += Time.deltaTime;
		}
		longValue = p_to;
	}
}
