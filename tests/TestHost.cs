using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Boots the start program on a fresh data folder, from the repository root, and runs its commands.</summary>
static class TestHost
{
    public static readonly string Root = FindRoot();

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.slnx"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    public static void Boot()
    {
        Directory.SetCurrentDirectory(Root);
        Director.isGameStarted = false;
        Director.currentFreeType = Director.FREE_TRY_TYPE.NONE;
        Director.retryTimes = 0;
        GameManager.levelLoaded = 1;
        Host.Boot(Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
    }

    public static string Run(params string[] lines) => string.Concat(lines.Select(Host.Execute));

    /// <summary>Runs the action and gives back the Debug.Log lines it wrote.</summary>
    public static List<string> Logs(Action action)
    {
        var lines = new List<string>();
        Action<string, string, LogType> add = (message, stack, type) => lines.Add(message);
        Application.logMessageReceived += add;
        try { action(); }
        finally { Application.logMessageReceived -= add; }
        return lines;
    }
}
