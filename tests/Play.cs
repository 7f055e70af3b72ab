using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from the splash screen, the example's way, on a clean state: static
/// fields as at start-up and an empty store of saved values. Output is captured, and a script's
/// exception fails the test.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    /// <summary>The static fields of the game, the stand-ins and the example, as at start-up.</summary>
    static readonly (FieldInfo field, object value)[] start = new[] { typeof(Engine), typeof(GameManager), typeof(Game) }
        .SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToArray();

    protected Play()
    {
        foreach (var (f, value) in start)
            if (!f.IsInitOnly) f.SetValue(null, value);
            else if (f.GetValue(null) is IList list && !list.IsFixedSize) list.Clear();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        int from = log.GetStringBuilder().Length;
        foreach (string c in commands) Game.Run(c);
        return log.ToString().Substring(from);
    }

    protected void Menu(bool colours = false)
    {
        Game.Start(colours);
        Run("wait 2.1");
    }

    /// <summary>From the splash screen through the shop to a level's objective screen.</summary>
    protected void GamePlay(string level = "LevelOne", int vehicle = 0)
    {
        Menu();
        Run("tap Play");
        for (int i = 0; i < vehicle; i++) Run("tap ForwardBtn");
        Run("tap SelectBtn", "tap " + level, "wait 4.1");
    }

    protected static string Scene => Engine.scenes[Engine.scene].name;
    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    protected static bool On(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static Color Colour(string name, int slot = 0) => Find(name).GetComponent<Renderer>().materials[slot].color;
    protected static float Saved(string key) => PlayerPrefs.GetFloat(key);
}
