// The seats of the table games' scenes (sic bo, roulette): the parts each seat's code finds by path.
using System;
using System.Linq;
using UnityEngine;

public static partial class SceneMap
{
    // The seats (six in sic bo and roulette) under the user manager's object "Users" (found by name): "user0", "user1"... with
    // the game's seat behaviour (its seat index is read from the name), their sit buttons under
    // "sitBts" (each with its "sitAni"), and the profile parts each seat's Start finds, its win gauge "gage/bar0".."bar9".
    static SceneContent Seats(this SceneContent scene, int count, Type seat, params string[] parts)
    {
        for (int i = 0; i < count; i++)
        {
            string user = "Users/user" + i;
            scene.Add(user, seat).Add("Users/sitBts/user" + i + "/sitAni");
            foreach (string p in parts) scene.Add(user + "/profile/" + p);
            for (int b = 0; b < 10; b++) scene.Add(user + "/profile/gage/bar" + b);
        }
        return scene;
    }

    // The seats' objects, as a manager's userProfiles holds them (chips fly from and to them).
    static Transform[] SeatsOf(int count) => Enumerable.Range(0, count).Select(i => GameObject.Find("Users/user" + i).transform).ToArray();
}
