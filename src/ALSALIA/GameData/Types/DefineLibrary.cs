namespace ALSALIA.GameData.Types
{
	/// <summary>
	/// Sound numbers that ZeusSlotManager names through this namespace. The slot screens play their
	/// background music at index 3 of AudioManager's list, as the other machines' SetBGM(3) calls do.
	/// </summary>
	public static class DefineLibrary
	{
		public static class BGM_TYPE
		{
			public const int SLOT_BG = 3;
		}
	}
}
