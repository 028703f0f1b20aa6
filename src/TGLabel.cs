using UnityEngine;

public class TGLabel : UILabel {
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
				text = GameManager.Instance.ToStringMoney(_value, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
				// Zero or negative values show empty or a literal zero depending on
				// stringNullWhenZero.
				if(value <= 0) {
					if(stringNullWhenZero)
						text = string.Empty;
					else
						text = "$ 0";
				}
			}
			else {
				text = GameManager.Instance.ToStringMoney(_value, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
				if(value <= 0) {
					if(stringNullWhenZero)
						text = string.Empty;
					else
						text = "0";
				}
			}
		}
	}
	
	/// <summary>
	/// Shows a fraction of originalValue; 1 or more shows the full value. HotweenAnimation.TGLabelTo
	/// tweens this from its current value to 1.
	/// </summary>
	public float percent
	{
		get {
			return _percent;
		}
		set {
			_percent = value;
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
			_money = value;
		}
	}
}
