namespace Defines
{
	/// <summary>
	/// CPopupManager.ShowMessageOk's last argument, the font size: NORMAL keeps the message's own.
	/// </summary>
	public static class MESSAGE_TYPE
	{
		public const int NORMAL = 0;
	}
}
