using UnityEngine;

/// <summary>
/// Base of the slot machines' game panel data classes (ME_SLxx): each sets itself up in
/// GameInitialize.
/// </summary>
public abstract class GameBase : MonoBehaviour
{
	public abstract void GameInitialize();
}
