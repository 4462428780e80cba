// Drives the example's scenes as the console does; the engine's state is static, so tests run
// one at a time.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static readonly List<string> Log = new List<string>();

    public static void Start(int scene)
    {
        Engine.Reset();
        Scenes.Register();
        Log.Clear();
        Engine.Log = Log.Add;
        VehicleSelection.modebool = false;
        Engine.Load(scene);
        Engine.Frame();
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines) Commands.Do(line);
    }

    /// <summary>From the main menu into a level: vehicle 1 bike, 2 car; all levels unlocked.</summary>
    public static void Level(string side, int vehicle, int level)
    {
        Start(1);
        Do("MainMenu OnPlayClicked", "MainMenu " + (side == "police" ? "PoliceSelection" : "GangsterSelection"), "MainMenu modeselection");
        if (vehicle == 2) Do("VehicleSelection OnNext");
        Do("VehicleSelection OnSelect", "LevelSelection SelectLevel " + level);
        foreach (var key in new[] { "Unlockedpolicebike", "Unlockedpolicecar", "Unlockedgangsterbike", "Unlockedgangstercar" }) PlayerPrefs.SetInt(key, 5);
        Do("LevelSelection OnSelect", "wait 0.02");
        Assert.Equal(4, Application.loadedLevel);
    }

    public static GameObject Get(string name) => Engine.Named(name);
    public static T Get<T>(string name) => Engine.Named(name).GetComponent<T>();
    public static bool Shown(string name) => Engine.Named(name).activeInHierarchy;
    public static GameObject Player => Game.vehicles[VehicleSelection.vehicle - 1].gameObject;
    public static GameManager Game => Get<GameManager>("GameManager");

    /// <summary>Runs frames until the GameOver scene loads and starts, at most the given seconds.</summary>
    public static bool Ends(float seconds)
    {
        bool loaded = Until(() => Application.loadedLevel == 5, seconds);
        Engine.Frame();
        return loaded;
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    public static bool Until(System.Func<bool> condition, float seconds)
    {
        for (int n = 0; n < seconds / Engine.Step; n++)
        {
            if (condition()) return true;
            Engine.Frame();
        }
        return condition();
    }
}
