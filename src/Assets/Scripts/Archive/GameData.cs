/*
 * Keeps the game's shared state in one static instance: progress arrays for 30 story and 2 endless
 * stages, the selected mode and stage index, and leaderboard IDs.
 */
using System;

public class GameData
{
    public static GameData instance = new GameData();

    public const int versionCode = 14;
    public const int singleStoryStageMax = 30;
    public const int singleEndlessStageMax = 2;

    public string version = "2.0.1";
    public MeldavikData meldavikData = new MeldavikData()
    {
        storyStageProgress = new SStageProgress[singleStoryStageMax],
        endlessStageProgress = new SStageProgress[singleEndlessStageMax],
    };

    public GameMode gameMode;
    public int selectStageIndex;

    /// <summary>
    /// Copies incoming entries into the existing arrays and keeps their references; shorter input
    /// leaves the remaining entries unchanged, and longer input throws IndexOutOfRangeException.
    /// </summary>
    public void SetMeldavikData(MeldavikData value)
    {
        for(int i=0; i< value.storyStageProgress.Length; i++)
        {
            meldavikData.storyStageProgress[i] = value.storyStageProgress[i];
        }
        for (int i = 0; i < value.endlessStageProgress.Length; i++)
        {
            meldavikData.endlessStageProgress[i] = value.endlessStageProgress[i];
        }
    }

    /// <summary>
    /// Index 0 and index 1 map to the two leaderboards; any other index gives String.Empty.
    /// </summary>
    public string GetLeaderboardKey(int index)
    {
        switch (index)
        {
            case 0: return "YOUR_LEADERBOARD_EASY_ID";
            case 1: return "YOUR_LEADERBOARD_HARD_ID";
            default: return String.Empty;
        }
    }
}
