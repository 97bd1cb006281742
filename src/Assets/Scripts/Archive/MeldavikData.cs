using System;

/// <summary>
/// 存檔資料
/// </summary>
[Serializable]
public class MeldavikData
{
    public SStageProgress[] storyStageProgress;
    public SStageProgress[] endlessStageProgress;
}

/// <summary>
/// 關卡進度
/// </summary>
[Serializable]
public struct SStageProgress
{
    /// <summary>
    /// 是否過關，1為已過關
    /// </summary>
    public int progress;
    /// <summary>
    /// 失敗次數
    /// </summary>
    public int defCount;
    /// <summary>
    /// 最高分數
    /// </summary>
    public int score;
}

/// <summary>
/// 遊戲模式，名稱同關卡預製物的資料夾
/// </summary>
public enum GameMode
{
    Story,
    Endless,
}
