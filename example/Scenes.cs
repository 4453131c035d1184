using UnityEngine;

/// <summary>
/// The engine's part: the scene list in build order. Only GameMenu and Level1 are built, from the
/// objects, names, tags and references the scripts look up; the other levels load empty.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("GameMenu", GameMenu);
        EngineHost.RegisterScene("tutorial", () => { });
        EngineHost.RegisterScene("Level1", Level1);
        for (int i = 2; i <= 10; i++)
        {
            EngineHost.RegisterScene("Level" + i, () => { });
        }
    }
}
