/*
 * Popup that fills its one label with the device ID migration notice on init.
 */
using UnityEngine;

public class CPopDeviceIdMigration_Notice : CPopupBase
{
	public SysFontText txtMessage;

	protected override void onInit ()
	{
		base.onInit ();
		txtMessage.Text = StringPack.STRING_DEVICE_ID_MIGRATION_NOTICE;
	}
}
