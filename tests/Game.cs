/*
 * Runs the game through Host for tests: the constructor resets the Engine, sets the screen size,
 * points the save folder at a fresh temporary directory and captures console output, then starts
 * the Host. Run, Play and Goal feed command lines to Host.Run, and the static helpers look up
 * scene objects by name. Dispose restores the console and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, with its save file in a fresh folder, and keeps what it prints.
/// </summary>
public sealed class Game : IDisposable
{
    /// <summary>
    /// Kept so Dispose can put the real console back after redirecting it.
    /// </summary>
    readonly TextWriter console = Console.Out;
    public readonly StringWriter Output = new StringWriter();
    public readonly string Folder = Directory.CreateTempSubdirectory().FullName;

    public Game(string save = null, int width = 1080, int height = 1920)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        // Set before Host.Start, along with the screen size and any save file, so the game sees
        // them at startup.
        Application.persistentDataPath = Folder;
        if (save != null)
            File.WriteAllText(SavePath, save);
        // Redirected before Host.Start so startup output is also captured in Output.
        Console.SetOut(Output);
        Host.Start();
    }

    public string SavePath { get { return Path.Combine(Folder, "optionInfo.dat"); } }
    public string Saved { get { return File.ReadAllText(SavePath); } }
    public static VolumeSingletonScript Options { get { return VolumeSingletonScript.gameoptions; } }

    public Game Run(params string[] lines)
    {
        foreach (string line in lines)
            Host.Run(line);
        return this;
    }

    /// <summary>Output printed from now on.</summary>
    public string Said(Action act)
    {
        // Example: if Output holds 40 characters and act prints "quit\n", the result is "quit\n".
        int from = Output.ToString().Length;
        act();
        return Output.ToString().Substring(from);
    }

    /// <summary>
    /// First throws InvalidOperationException when no object has that name.
    /// </summary>
    public static GameObject Obj(string name) { return Engine.Objects.First(o => o.name == name); }
    public static string Text(string name) { return Obj(name).GetComponent<Text>().text; }
    public static bool Active(string name) { return Obj(name).activeInHierarchy; }
    public static Vector3 Position(string name) { return Obj(name).transform.position; }
    public static Vector3 Angles(string name) { return Obj(name).transform.eulerAngles; }
    public static Rigidbody Ball { get { return Obj("Ball").GetComponent<Rigidbody>(); } }

    /// <summary>Chooses the mode in Options, then starts a game from the main menu.</summary>
    public Game Play(string players = "Player1", string difficulty = "Easy", int goals = 0, int minutes = 0)
    {
        Run("tap OptionsBtn");
        // Taps ModeSwitch only when the wanted mode differs from scoreVStime: minutes 5 with
        // scoreVStime 1 taps, and minutes 0 with scoreVStime 2 also taps.
        if ((minutes > 0) != (Options.scoreVStime == 2))
            Run("tap ModeSwitch");
        if (minutes > 0)
            Run("slide TimerSlider " + minutes);
        if (goals > 0)
            Run("slide GoalSlider " + goals);
        Run("tap OptionsBack", "tap " + players);
        // Only single-player games take a difficulty.
        if (players == "Player1")
            Run("tap " + difficulty);
        return Run("tap PlayButton", "wait 0.1");
    }

    /// <summary>A goal in the AI's goal (1) or the player's (2), and the ball back in play.</summary>
    public Game Goal(int goal = 1, int times = 1)
    {
        for (int i = 0; i < times; i++)
            Run("enter Ball GTrigger" + goal, "exit Ball GTrigger" + goal, "wait 3");
        return this;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        // The recursive delete also removes the save file.
        Directory.Delete(Folder, true);
    }
}
