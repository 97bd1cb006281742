using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a fresh engine, fresh game state and an empty save folder.
/// </summary>
public static class Game
{
    public static string SaveFolder;

    /// <summary>
    /// Recomputed from SaveFolder, so it names a different file after every Start.
    /// </summary>
    public static string SaveFile { get { return Path.Combine(SaveFolder, "game_save_name"); } }

    /// <summary>Resets everything, writes the cloud save if one is given, and starts as the example does.</summary>
    public static void Start(MeldavikData save = null)
    {
        // A new temporary folder on every start keeps one test's saves from reaching the next.
        SaveFolder = Directory.CreateTempSubdirectory("meldavik-test").FullName;
        // The game finds its save folder through this variable. It must be set before
        // Program.Start.
        Environment.SetEnvironmentVariable("MELDAVIK_SAVES", SaveFolder);
        if (save != null)
        {
            // The cloud save is written before the game starts, so the first load reads it.
            File.WriteAllText(SaveFile, JsonUtility.ToJson(save));
        }
        // The engine and these static lists outlive a test, so they are cleared by hand. Tests run
        // one at a time because of this.
        Engine.Reset();
        GameData.instance = new GameData();
        GameController.organismAL.Clear();
        OrganismBase.OrganismArray.Clear();
        Program.Start();
    }

    /// <summary>Starts, then opens the stage from the menu and waits for the countdown to end.</summary>
    public static void Battle(GameMode mode, int stage, MeldavikData save = null)
    {
        Start(save);
        Do("click PlayGameBtn", mode == GameMode.Story ? "click StoryBtn" : "click EndlessBtn");
        // Ten stages per page. Stage 25 gives (24) / 10 = 2 clicks to the right, then StageBtn5.
        for (int page = 0; page < (stage - 1) / 10; page++)
        {
            Do("click ArrowRightBtn");
        }
        // The two-second wait lets the countdown end before the test goes on.
        Do("click StageBtn" + ((stage - 1) % 10 + 1), "wait 2");
    }

    /// <summary>A save with the first stages of story mode cleared.</summary>
    public static MeldavikData Cleared(int storyStages)
    {
        // Holds 30 story and 2 endless slots, so storyStages above 30 throws.
        MeldavikData data = new MeldavikData { storyStageProgress = new SStageProgress[30], endlessStageProgress = new SStageProgress[2] };
        for (int i = 0; i < storyStages; i++)
        {
            data.storyStageProgress[i].progress = 1;
        }
        return data;
    }

    /// <summary>Runs the example's commands and returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Commands.Execute(command);
            }
        }
        finally
        {
            // Restored in finally, so a failing command does not leave the console captured.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
