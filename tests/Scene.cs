using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with its own PlayerPrefs file and levels folder, and reads
/// what the host prints.
/// </summary>
public abstract class Scene : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "leveleditor-" + Guid.NewGuid().ToString("N"));

    protected Scene()
    {
        Directory.CreateDirectory(Dir);
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Dir, "prefs.json"));
        Engine.Reset();
        Host.Out = Output;
    }

    /// <summary>Starts the program as a user does, on a fresh scene, and feeds it the commands.</summary>
    protected void Start(params string[] lines)
    {
        Engine.Reset();
        EditMapLis.MapConfig = EditMapLis.MapBrief = string.Empty;
        Console.SetIn(new StringReader(string.Join("\n", lines)));
        Program.Main();
    }

    /// <summary>Runs typed host commands, one a line.</summary>
    protected void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Do(line);
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(Dir, true);
    }
}
