/// <summary>
/// 排行榜一筆資料
/// </summary>
public struct RankDataInit
{
    public int RankNo;
    public string NickName;
    public int Score;
    /// <summary>
    /// UID is held as a string, apart from the displayed NickName.
    /// </summary>
    public string UID;
}
