using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game scene on an empty record, kept in a temporary folder, and unloads the
/// scene afterwards. Log holds what was written to the log meanwhile.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly GameMainController Main;
    protected readonly List<string> Log = new List<string>();

    [ModuleInitializer]
    internal static void UseTemporaryFolder()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "party-game-tests"));
    }

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.logMessageReceived += OnLog;
        Main = Scenes.BuildMain();
    }

    protected float MaskAlpha { get { return Main.transform.Find("CommonMask").GetComponent<Image>().color.a; } }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Scenes.Unload();
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        Log.Add(condition);
    }
}
