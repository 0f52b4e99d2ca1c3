using UnityEngine;

public static partial class Scenes
{
    /// <summary>Scene 2, the game scene.</summary>
    static void GameScene()
    {
        Databases();
        MainCamera(0, 0, -10, 0);
        Canvas();
    }
}
