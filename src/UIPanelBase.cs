using UnityEngine;

/// <summary>
/// A UI panel as Manager keeps it (the current and the previous panel). No script calls a member
/// of it, so it holds none.
/// </summary>
public class UIPanelBase : MonoBehaviour
{
}
