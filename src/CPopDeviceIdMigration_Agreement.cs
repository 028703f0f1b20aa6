/*
 * Popup that shows the device ID migration agreement and closes with closingOption set to
 * BTN_AGREE (1) or BTN_NEW_ACCOUNT (2), so code reading closingOption after close knows which
 * button was chosen.
 */
using UnityEngine;

public class CPopDeviceIdMigration_Agreement : CPopupBase
{
	public new const int BTN_AGREE = 1;
	public new const int BTN_NEW_ACCOUNT = 2;
	public SysFontText txtMessage;

	protected override void onInit ()
	{
		base.onInit ();
		txtMessage.Text = StringPack.STRING_DEVICE_ID_MIGRATION_AGREEMENT;
	}

	public void OnClickBtnAgree()
	{
		closingOption = BTN_AGREE;
		Close();
	}

	public void OnClickBtnNewAccount()
	{
		closingOption = BTN_NEW_ACCOUNT;
		Close();
	}
}
