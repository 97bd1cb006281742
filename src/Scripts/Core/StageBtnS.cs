/*
 * Holds the two texts and two buttons of one stage button.
 */
using UnityEngine.UI;

/// <summary>
/// 關卡按鈕
/// </summary>
public struct StageBtnS
{
    public Text levelText;
    public Text contentText;
    public Button stageBtn;
    public Button leaderboardBtn;
}
