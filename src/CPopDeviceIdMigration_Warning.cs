/*
 * Popup that shows a two-part migration warning and closes with the inherited BTN_NEW_ACCOUNT
 * option; txtMessage needs at least two labels.
 */
using UnityEngine;

public class CPopDeviceIdMigration_Warning : CPopupBase
{
	public SysFontText[] txtMessage;

	protected override void onInit ()
	{
		base.onInit ();
		txtMessage[0].Text = StringPack.STRING_DEVICE_ID_MIGRATION_WARNING_1;
		txtMessage[1].Text = StringPack.STRING_DEVICE_ID_MIGRATION_WARNING_2;
	}

	public void OnClickBtnNewAccount()
	{
		closingOption = BTN_NEW_ACCOUNT;
		Close();
	}
}
