/*
 * Label that prints a long amount in money or plain format, and can show a fraction of
 * originalValue through percent.
 */
using UnityEngine;

public class TgSysFont : N_SysFontText {
	long _value;
	public long originalValue;
	public bool stringNullWhenZero = true;
	bool _money = true;
	float _percent = 1f;
	
	public long longValue
	{
		get {
			return _value;
		}
		set {
			_value = value;
			if(_money) {
				Text = GameManager.Instance.ToStringMoney(_value, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
				if(value <= 0) {
					if(stringNullWhenZero)
						Text = string.Empty;
					else
						Text = "$ 0";
				}
			}
			else {
				Text = GameManager.Instance.ToStringMoney(_value, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
				if(value <= 0) {
					if(stringNullWhenZero)
						Text = string.Empty;
					else
						Text = "0";
				}
			}
		}
	}
	
	public float percent
	{
		get {
			return _percent;
		}
		set {
			_percent = value;
			// Example: originalValue 2000 at percent 0.25 shows 500, and any percent of 1 or more
			// shows originalValue exactly.
			if(_percent >= 1f)
				longValue = originalValue;
			else
				longValue = (long)(originalValue * _percent);
		}
	}
	
	public bool money
	{
		get {
			return _money;
		}
		set {
			// Changing the format does not redraw the text; it applies on the next longValue
			// write.
			_money = value;
		}
	}
}
