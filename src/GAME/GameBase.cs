using UnityEngine;

namespace GAME
{
	/// <summary>
	/// What the ME_SLxx game panels of ME_SL52.cs share: each sets up its own panel data.
	/// </summary>
	public abstract class GameBase : MonoBehaviour
	{
		public abstract void GameInitialize();
	}
}
