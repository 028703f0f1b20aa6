/*
 * Fills one monthly attendance cell from a day number, a state byte and a chip amount. States 0
 * and 1 show the amount in silver or gold on an off or on frame. Other states show the day number
 * on a frame picked by ten-day band, and state 2 also shows the today marker.
 */
using UnityEngine;

public class AttendanceDay : MonoBehaviour
{
	public tk2dSprite	sprBackground;
	public GameObject	sprToday;
	public tk2dTextMesh	lblChips;
	public tk2dTextMesh	lblDay;

	public tk2dFontData fntTableMoneyGold;
	public tk2dFontData fntTableMoneySilver;

	public void Set(byte day, byte state, long money)
	{
		// The marker is hidden first so a reused cell does not keep it from an earlier call.
		sprToday.SetActive(false);
		string frame = string.Empty;
		if (state == 0 || state == 1)
		{
			lblChips.gameObject.SetActive(true);
			lblDay.gameObject.SetActive(false);
			lblChips.text = GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			if (state == 0)
			{
				lblChips.font = fntTableMoneySilver;
				frame = "popup_shop_monthlyday_off";
			}
			else
			{
				lblChips.font = fntTableMoneyGold;
				frame = "popup_shop_monthlyday_on";
			}
		}
		else
		{
			lblChips.gameObject.SetActive(false);
			lblDay.gameObject.SetActive(true);
			lblDay.text = day.ToString();
			if (day <= 10)
			{
				frame = "popup_shop_monthlyday1";
			}
			else if (day <= 20)
			{
				frame = "popup_shop_monthlyday2";
			}
			else
			{
				frame = "popup_shop_monthlyday3";
			}

			if (state == 2)
			{
				sprToday.SetActive(true);
			}
		}
		sprBackground.SetSprite(frame);
	}
}
