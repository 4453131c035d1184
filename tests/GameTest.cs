using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine, a fresh profile and its own save folder, with the
/// example's scene list registered; the game's static state it touches is reset here.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "robot-shooter-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        EngineHost.Reset();
        Directory.CreateDirectory(SaveDir);
        Application.persistentDataPath = SaveDir;
        Persistence.currentProfiles = new Game();
        checkPoint.lastCheckPoint = null;
        FacebookLoginPopup.popupTimerStart = false;
        Facebook.Unity.FB.Reset();
        // The menu's gameConfigFile sets these before any level is played.
        gameConfigFile.UpdateDifficultyLevel();
        Scenes.Register();
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Directory.Delete(SaveDir, true);
    }
}
