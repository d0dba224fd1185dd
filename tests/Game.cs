/*
 * Gives each test a fresh engine started on a prefs file in the temp folder, which is deleted
 * first unless the test keeps its save. It runs player commands while capturing what they print.
 * Tests run one at a time because they share the engine's static state, the prefs file and the
 * redirected Console.Out.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example as a player would: a fresh engine, typed commands, what the screen shows.</summary>
static class Game
{
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "airhockey-tests.prefs");

    public static void Start(bool keepSave = false)
    {
        if (!keepSave)
            File.Delete(Prefs);
        Program.Start(Prefs);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Run(params string[] commands)
    {
        return Output(() => Array.ForEach(commands, c => Program.Run(c)));
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter around the action and puts the original back in
    /// finally, so a failing action still leaves the console as it was.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameInfo Info { get { return GameInfo.ins; } }
    public static bool Shown(string name) { return Program.Find(name) != null; }
    public static string Text(string name) { return Program.Find(name).GetComponent<Text>().text; }
    public static T Get<T>(string name) where T : Component { return Program.Find(name).GetComponent<T>(); }
}
