using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would: points the save folder at the first argument, loads the
/// menu scene and plays one session in the player's place.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "robot-shooter-save");
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Register();
        Application.LoadLevel("GameMenu");
        EngineHost.Step(10);
    }
}
