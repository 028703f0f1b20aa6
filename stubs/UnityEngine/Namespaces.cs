// Stand-in for Unity's UnityEngine.UI, UnityEngine.Events and UnityEngine.SceneManagement namespaces: the game's files name them in `using` lines; level loads go through the player loop.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => PlayerLoop.RequestLoad(sceneName, false, null);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { }
}
