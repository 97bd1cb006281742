/*
 * Starts the game on a fresh engine and save folder through Game.Start, then checks the startup
 * path and the main menu. Loading the cloud save, stage pages and their lock rule, endless best
 * scores, quitting, and the Play Games leaderboard and achievement screens are covered. Results
 * are read from the printed scene and from UI components found by path.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartSignsInLoadsTheCloudSaveAndOpensMain()
    {
        MeldavikData save = Game.Cleared(1);
        save.storyStageProgress[1].defCount = 3;
        save.endlessStageProgress[1].score = 42;
        // The seeded save must reach GameData unchanged, and startup ends on Main with the GPG
        // object present and no loading panel left.
        Game.Start(save);

        Assert.Equal(1, GameData.instance.meldavikData.storyStageProgress[0].progress);
        Assert.Equal(3, GameData.instance.meldavikData.storyStageProgress[1].defCount);
        Assert.Equal(42, GameData.instance.meldavikData.endlessStageProgress[1].score);
        Assert.NotNull(GameObject.Find("Main"));
        Assert.NotNull(GameObject.Find("GPG"));
        Assert.Null(GameObject.Find("LoadingPanel"));

        // A second start with the save location naming a file instead of a folder must still reach
        // Main.
        Environment.SetEnvironmentVariable("MELDAVIK_SAVES", Game.SaveFile);
        Engine.Reset();
        Program.Start();
        Assert.NotNull(GameObject.Find("Main"));
        Assert.Null(GameObject.Find("LoadingPanel"));
    }

    [Fact]
    public void MainMenuShowsModesPagesStagesAndScores()
    {
        MeldavikData save = Game.Cleared(1);
        save.storyStageProgress[1].defCount = 2;
        save.endlessStageProgress[0].score = 17;
        Game.Start(save);
        string menu = Game.Do("show");
        // The player's name shown is the machine's user name.
        Assert.Contains("NickNameText (-500.00, 320.00) \"" + Environment.UserName + "\"", menu);
        Assert.Contains("\"Version:2.0.1\"", menu);
        Assert.DoesNotContain("SelectModePanel", menu);

        Assert.Contains("StoryBtn", Game.Do("click PlayGameBtn", "show"));
        string story = Game.Do("click StoryBtn", "show");
        // Thirty story stages at ten per page give three pages. Stage 1, which is cleared, gets a
        // yellow tint and red text. Stage 2 follows a cleared stage, so it shows its number and
        // its 2 defeats. Stage 3 shows "?".
        Assert.Contains("\"Page 1 / 3\"", story);
        Assert.Equal(new Color(1, 1, 0.5f), Game.Find<Image>("StoryStagePanel/StageBtn1").color);
        Assert.Equal(Color.red, Game.Find<Text>("StoryStagePanel/StageBtn1/ContentText").color);
        Assert.Equal("2", Game.Find<Text>("StoryStagePanel/StageBtn2/LevelText").text);
        Assert.Equal("Def:2", Game.Find<Text>("StoryStagePanel/StageBtn2/ContentText").text);
        Assert.Equal("?", Game.Find<Text>("StoryStagePanel/StageBtn3/LevelText").text);
        Assert.Contains("\"Page 2 / 3\"", Game.Do("click ArrowRightBtn", "show"));

        Game.Do("click SelectModeBtn", "click EndlessBtn");
        // Each endless button shows its stored best, 0 when none was set. Clicking the second one
        // selects index 1, zero-based, and loads the battle.
        Assert.Equal("BestScore: 17", Game.Find<Text>("EndlessStagePanel/StageBtn1/ContentText").text);
        Assert.Equal("BestScore: 0", Game.Find<Text>("EndlessStagePanel/StageBtn2/ContentText").text);
        Game.Do("click StageBtn2", "wait 0.1");
        Assert.Equal((GameMode.Endless, 1), (GameData.instance.gameMode, GameData.instance.selectStageIndex));
        Assert.NotNull(GameObject.Find("GameController"));

        Game.Start();
        Game.Do("click QuitBtn");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PageArrowsStopAtTheFirstAndLastPage()
    {
        Game.Start();
        Game.Do("click PlayGameBtn", "click StoryBtn");
        // The left arrow is disabled on page 1 and the right arrow on page 3; clicking a disabled
        // arrow only prints a refusal.
        Assert.False(Game.Find<Button>("ArrowLeftBtn").interactable);
        Game.Do("click ArrowRightBtn", "click ArrowRightBtn");
        Assert.Equal("Page 3 / 3", Game.Find<Text>("StageTitleNameText").text);
        Assert.False(Game.Find<Button>("ArrowRightBtn").interactable);
        Assert.True(Game.Find<Button>("ArrowLeftBtn").interactable);
        Assert.Contains("not an interactable button", Game.Do("click ArrowRightBtn"));
        Game.Do("click ArrowLeftBtn");
        Assert.Equal("Page 2 / 3", Game.Find<Text>("StageTitleNameText").text);
    }

    [Fact]
    public void AStageIsLockedUntilTheOneBeforeIsCleared()
    {
        MeldavikData save = Game.Cleared(0);
        // Only stage 2 is cleared, so stage 1 (always open) and stage 3 unlock, while stages 2 and
        // 4 stay locked. Clicking a locked stage starts no battle.
        save.storyStageProgress[1].progress = 1;
        Game.Start(save);
        Game.Do("click PlayGameBtn", "click StoryBtn");
        Assert.True(Game.Find<Button>("StoryStagePanel/StageBtn1").interactable);
        Assert.False(Game.Find<Button>("StoryStagePanel/StageBtn2").interactable);
        Assert.False(Game.Find<Text>("StoryStagePanel/StageBtn2/ContentText").enabled);
        Assert.True(Game.Find<Button>("StoryStagePanel/StageBtn3").interactable);
        Assert.False(Game.Find<Button>("StoryStagePanel/StageBtn4").interactable);
        Game.Do("click StageBtn2", "wait 0.1");
        Assert.Null(GameObject.Find("GameController"));
    }

    [Fact]
    public void LeaderboardAndAchievementButtonsShowWhatPlayGamesKept()
    {
        Game.Start();
        Assert.Contains("Achievements: none yet", Game.Do("click AchievementBtn"));
        // Scores and progress reported straight to Social appear on the achievement and
        // leaderboard screens.
        Social.ReportScore(12, "YOUR_LEADERBOARD_HARD_ID", success => { });
        Social.ReportProgress("YOUR_ACHIEVEMENT_STORY_1_1_ID", 100, success => { });
        Assert.Contains("YOUR_ACHIEVEMENT_STORY_1_1_ID: 100%", Game.Do("click AchievementBtn"));
        Game.Do("click PlayGameBtn", "click EndlessBtn");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_HARD_ID: best 12", Game.Do("click EndlessStagePanel/StageBtn2/LeaderboardBtn"));
        Game.Do("click SelectModeBtn", "click StoryBtn");
        Assert.Contains("Leaderboard YOUR_STAGE_LEADERBOARD_ID: no score yet", Game.Do("click StoryLeaderboardBtn"));
    }
}
