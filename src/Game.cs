/// <summary>
/// Groups two enums, ship side and direction, each Left or Right.
/// </summary>
public class Game
{
    public enum ShipSide
    {
        Left, Right,
    }

    public enum Direction
    {
        Left, Right,
    }
}
