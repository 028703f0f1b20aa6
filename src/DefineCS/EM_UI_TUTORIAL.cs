namespace DefineCS
{
	/// <summary>
	/// Bits of the "tutorial" preference, one per guide already shown: the lobby's is the first,
	/// the game table's guide (GameScene, QHGameScene) the third (4).
	/// </summary>
	public enum EM_UI_TUTORIAL
	{
		_UI_TUTORIAL_LOBBY = 0x01,
	}
}
