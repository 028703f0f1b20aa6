// The slot machines' scenes: the parts several of them lay out alike.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class SceneMap
{
    // A reel manager's reels, the children rillLine0.. of the object at that path.
    static T[] Reels<T>(string path, int count) where T : Component =>
        Enumerable.Range(0, count).Select(i => GameObject.Find(path + "/rillLine" + i).GetComponent<T>()).ToArray();

    // A table's six seats under its user manager, user0..user5 (Find("user" + i)), each with its
    // profile behaviour and the parts the profile finds by path.
    static SceneContent Seats<T>(this SceneContent scene, string userManager, params string[] parts) where T : Component
    {
        for (int i = 0; i < 6; i++)
        {
            scene.Add(userManager + "/user" + i, typeof(T));
            foreach (string part in parts) scene.Add(userManager + "/user" + i + "/" + part);
        }
        return scene;
    }

    // An inspector value of a private [SerializeField] field.
    static void Serialized(Component behaviour, string field, object value) =>
        behaviour.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(behaviour, value);
}
