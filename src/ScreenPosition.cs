/// <summary>
/// Nine screen anchor positions forming a three-by-three grid, listed column by column from left to
/// right.
/// </summary>
public enum ScreenPosition
{
    TopLeft, MiddleLeft, BottomLeft,
    TopCenter, MiddleCenter, BottomCenter,
    TopRight, MiddleRight, BottomRight
}
