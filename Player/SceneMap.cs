// The host's scene map: for each scene name that the code loads, the objects the code looks up in it.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Each part of the game adds its scenes in a file of its own under Player/Scenes/, as static
// SceneContent fields of this partial class: the scene's names, then each object named as the code
// looks it up (by name or path, by type, through an Instance, or beside another behaviour) with the
// game's behaviours the code takes from it. Nothing else; what a scene would hold beyond that stands
// blank (stubs/UnityEngine/SceneContent.cs). An inspector value only where a line can't run without
// one, set with Set<T> and commented.
public static partial class SceneMap
{
    static Dictionary<string, SceneContent> s_ByName;

    // The scene of that name, from every SceneContent field of this class; null when none holds it.
    public static SceneContent Find(string name)
    {
        if (s_ByName == null)
        {
            var byName = new Dictionary<string, SceneContent>();
            foreach (FieldInfo f in typeof(SceneMap).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(null) is SceneContent scene)
                    foreach (string n in scene.Names) byName.Add(n, scene);
            s_ByName = byName;
        }
        return name != null && s_ByName.TryGetValue(name, out SceneContent s) ? s : null;
    }

    // The host's part, as the Player and the tests take it: scenes load from this map, and the typed
    // input is sent each frame.
    public static void Install()
    {
        PlayerLoop.Scenes = Find;
        PlayerLoop.HostInput = TypedInput.Send;
    }
}
