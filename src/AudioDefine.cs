/// <summary>
/// AudioManager sound numbers under the top menu's names: opening a popup from a lobby button
/// plays 63, as the lobby's own buttons (store, gift box, tournament) do.
/// </summary>
public static class AudioDefine
{
	public static class GlobalSfx
	{
		public const int Common_pop = 63;
	}
}
