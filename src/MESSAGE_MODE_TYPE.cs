/// <summary>
/// The buttons of a CPopMessage, as CPopupManager hands them to SetUp: sums of its BTN_ flags.
/// </summary>
public static class MESSAGE_MODE_TYPE
{
	public const int None = CPopMessage.BTN_NONE;
	public const int Ok = CPopMessage.BTN_OK;
	public const int Ok_Cancel = CPopMessage.BTN_OK | CPopMessage.BTN_CANCEL;
	public const int Buy_Cancel = CPopMessage.BTN_BUY | CPopMessage.BTN_CANCEL;
}
