/// <summary>
/// 遊戲狀態
/// </summary>
public enum GameStatus
{
    GameReady,
    GameStart,
    Victory,
    Defeated,
}

/// <summary>
/// 遊戲中的人與物
/// </summary>
public interface IOrganism
{
    void DisableObj();
}

/// <summary>
/// 移動方向
/// </summary>
public enum MoveDirectionEnum
{
    Up,
    Down,
    Left,
    Right,
}
