/// <summary>
/// 主角狀態，名稱同動畫狀態
/// </summary>
public enum ProtagonistEnum
{
    /// <summary>
    /// Renaming one means renaming its animator state; tests read these names.
    /// </summary>
    Idle,
    Walk,
    Jump,
}

/// <summary>
/// 遙控器按鍵
/// </summary>
public enum RemoteKeyCode
{
    Jump,
    Left,
    LeftStop,
    Right,
    RightStop,
    StopWalk,
}
