/*
 * Holds one animation clip and one animator controller, reached through a scene singleton that is
 * looked up lazily.
 */
using UnityEngine;

/// <summary>
/// Animation Managing Class
/// </summary>

public class AnimationManager : MonoBehaviour
{
    private static AnimationManager _instance = null;
    public static AnimationManager Instance
    {
        get
        {
            // Searches the scene only while the cache is empty or destroyed, and returns null when
            // no instance exists.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(AnimationManager)) as AnimationManager;
            }
            return _instance;
        }
    }

    public AnimationClip ani;
    public RuntimeAnimatorController control;
}
