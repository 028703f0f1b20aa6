// The slot machines' scenes: the parts several of them lay out alike.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class SceneMap
{
    // A reel manager's reels, the children rillLine0.. of the object at that path.
    static T[] Reels<T>(string path, int count) where T : Component =>
        Enumerable.Range(0, count).Select(i => GameObject.Find(path + "/rillLine" + i).GetComponent<T>()).ToArray();

    // A table's six seats (the path of each, by its number), each with its profile behaviour and
    // the parts the profile finds by path.
    static SceneContent Seats<T>(this SceneContent scene, System.Func<int, string> seat, params string[] parts) where T : Component
    {
        for (int i = 0; i < 6; i++)
        {
            scene.Add(seat(i), typeof(T));
            foreach (string part in parts) scene.Add(seat(i) + "/" + part);
        }
        return scene;
    }

    // An inspector value of a private [SerializeField] field.
    static void Serialized(Component behaviour, string field, object value) =>
        behaviour.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(behaviour, value);

    // A pool of effects, path0.., each with the behaviour T.
    static SceneContent Pool<T>(this SceneContent scene, string path, int count) where T : Component
    {
        for (int i = 0; i < count; i++) scene.Add(path + i, typeof(T));
        return scene;
    }

    // A pool's effects, hidden: the code takes the first hidden one and shows it.
    static T[] Hidden<T>(string path, int count) where T : Component =>
        Enumerable.Range(0, count).Select(i =>
        {
            GameObject effect = GameObject.Find(path + i);
            effect.SetActive(false);
            return effect.GetComponent<T>();
        }).ToArray();
}
