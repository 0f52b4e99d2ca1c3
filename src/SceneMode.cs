/// <summary>
/// Values of ChangeScene.CurrentScene: 0 is the cooking phase, 1 the baking phase.
/// </summary>
public static class SceneMode
{
    public const int Cooking = 0;
    public const int Baking = 1;
}
