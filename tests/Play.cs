using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does and gives it the example's commands.</summary>
static class Play
{
    /// <summary>A first launch: nothing saved; the game starts at scene N.</summary>
    public static void FirstLaunch(int scene = 0)
    {
        Engine.Quit();
        PlayerPrefs.DeleteAll();
        File.Delete(Path.Combine(Application.persistentDataPath, Constants.GAME_DATA_FILE));
        GameMode.gameModes = 0;
        TriggerFront.isColliding = false;
        TriggerBack.isColliding = false;
        LocalizationService.Instance.Localization = "English";
        Host.Start(scene);
    }

    public static string Do(params string[] commands) => string.Concat(commands.Select(Host.Do));

    /// <summary>What the game logs (sounds played, ads shown) while the commands run.</summary>
    public static string Heard(params string[] commands)
    {
        TextWriter console = Console.Out;
        var heard = new StringWriter();
        Console.SetOut(heard);
        try
        {
            Do(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return heard.ToString();
    }

    public static T Get<T>(string name) => Scenes.Find(name).GetComponent<T>();
}
