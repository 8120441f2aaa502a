using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene with a save folder of its own and plays commands in it.</summary>
static class Play
{
    public static Game Start(int mission = 0)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        return new Game(mission);
    }

    public static string Do(this Game game, params string[] commands)
    {
        string hud = null;
        foreach (string command in commands) hud = game.Run(command);
        return hud;
    }

    public static string SaveFile => File.ReadAllText(Path.Combine(Application.persistentDataPath, "userdata.json"));
}
