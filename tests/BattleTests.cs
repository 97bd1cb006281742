using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Read through GameController.instance on every access, so after each Game.Start or
    /// Game.Battle it gives the new protagonist rather than one left from an earlier run.
    /// </summary>
    static ProtagonistCtrl Hero { get { return GameController.instance.protagonistCtrl; } }

    /// <summary>
    /// Parses the save file again on every access, so each read shows what the game last wrote;
    /// File.ReadAllText throws if no save was written yet.
    /// </summary>
    static MeldavikData Saved { get { return JsonUtility.FromJson<MeldavikData>(File.ReadAllText(Game.SaveFile)); } }

    [Fact]
    public void BattleLoadsTheStageCountsDownAndTheCameraFollows()
    {
        Game.Start();
        // "wait 0.4" falls inside the countdown, so the stage is already instantiated while the
        // status is still GameReady.
        Game.Do("click PlayGameBtn", "click StoryBtn", "click StageBtn1", "wait 0.4");
        Assert.NotNull(GameObject.Find("StageRoot/Stage_1(Clone)"));
        Assert.Equal(GameStatus.GameReady, GameController.instance.GetGameStatus());
        Assert.Contains("\"Ready\"", Game.Do("show"));
        Assert.Contains("\"GO\"", Game.Do("wait 0.5", "show"));
        // About 1.9 seconds after the click, the countdown is over: play has started and the timer
        // text is gone.
        Game.Do("wait 1");
        Assert.Equal(GameStatus.GameStart, GameController.instance.GetGameStatus());
        Assert.Null(GameObject.Find("GameTimerText"));
        // The hero starts at x -8 and rests on the ground at y -2.76; other tests reuse these
        // numbers as their baseline.
        Assert.Equal(-8, Hero.transform.position.x);
        Assert.Equal(-2.76f, Hero.transform.position.y, 2);

        Game.Do("key D down", "wait 1", "key Space down", "wait 2");
        // After two seconds of walking and a jump, the camera's x lies between 2 and the hero's x,
        // so it trails the hero; three seconds later it stays within 0 to 20.
        Assert.InRange(GameObject.Find("CameraRoot").transform.position.x, 2, Hero.transform.position.x);
        Game.Do("wait 3");
        Assert.InRange(GameObject.Find("CameraRoot").transform.position.x, 0, 20);
    }

    [Fact]
    public void KeysSliderAndJumpButtonMoveTheProtagonist()
    {
        Game.Start();
        // D is held from the end of the menu clicks, but the hero has not moved 0.5 s into the
        // countdown.
        Game.Do("click PlayGameBtn", "click StoryBtn", "click StageBtn1", "key D down", "wait 0.5");
        Assert.Equal(-8, Hero.transform.position.x);

        // The first 0.5 s of walking after the countdown moves the hero from -8 to -6, a speed of
        // 4 units per second.
        Game.Do("wait 1.5", "key D down", "wait 0.5");
        Assert.Contains("Protagonist (-6.00, -2.76) anim Walk", Game.Do("show"));
        Assert.Contains("anim Idle", Game.Do("key D up", "wait 0.1", "show"));
        Game.Do("key A down", "wait 0.5", "key A up", "wait 0.1");
        Assert.Equal(-8, Hero.transform.position.x, 1);
        Assert.False(Hero.isRightDirection);

        // Jumping plays the SkillsFly sound, and 0.3 s later the hero is between y -1 and 0.
        Assert.Contains("sounds: Audio/Battle/SkillsFly", Game.Do("key Space down", "wait 0.3", "show"));
        Assert.InRange(Hero.transform.position.y, -1, 0);
        float rising = Hero.rbody2D.velocity.y;
        // A jump click while airborne leaves the vertical velocity unchanged, so there is no
        // second jump in the air.
        Game.Do("click JumpBtn");
        Assert.Equal(rising, Hero.rbody2D.velocity.y);
        Assert.Contains("Protagonist (-8.00, -2.76) anim Idle", Game.Do("wait 2", "show"));

        // With the slider at 0.8, the hero faces right and can still jump from the button. Once
        // released, the hero settles 3.2 units right of -8, and the slider returns to 0.
        Game.Do("slide WalkSlider 0.8", "wait 0.5", "click JumpBtn", "wait 0.3");
        Assert.True(Hero.isRightDirection);
        Assert.InRange(Hero.transform.position.y, -1, 0);
        Assert.Contains("anim Jump", Game.Do("show"));
        Game.Do("release WalkSlider", "wait 2");
        Assert.Contains("Protagonist (-4.80, -2.76) anim Idle", Game.Do("show"));
        Assert.Equal(0, GameController.instance.walkSlider.value);
    }

    [Fact]
    public void TheStagesBulletArmsTheFireButtonAndHitsTheOtherCamp()
    {
        // Battle(Story, 1) reaches StageBtn1 on the first page with no arrow clicks.
        Game.Battle(GameMode.Story, 1);
        Assert.Contains("FireBtn (300.00, -350.00)", Game.Do("show"));
        Assert.Equal("Battle/Bullet/General/Icon/GeneralIcon", Game.Find<Image>("FireBtn/BulletIcon").sprite.name);
        BoxCtrl box = GameObject.Find("Box").GetComponent<BoxCtrl>();

        // The hero stays at 35, so its own shot does not hurt it. After 0.5 s the cooldown overlay
        // is between 0.8 and 0.9 full.
        Game.Do("click FireBtn", "click FireBtn", "wait 0.5");
        Assert.Equal(41, box.hp);
        Assert.Equal(35, Hero.hp);
        Assert.InRange(GameController.instance.fireCDBlack.fillAmount, 0.8f, 0.9f);
        Assert.Contains("GeneralEffect(Clone)", Game.Do("show"));
        // The first click comes while the cooldown overlay is still partly filled. The box ends at
        // 32, and once it is hit no GeneralBullet clone remains.
        Game.Do("click FireBtn", "wait 2.6", "click FireBtn", "wait 0.5");
        Assert.Equal(32, box.hp);
        Assert.Null(GameObject.Find("GeneralBullet(Clone)"));

        // Endless mode has no fire button at all.
        Game.Battle(GameMode.Endless, 1);
        Assert.Null(GameObject.Find("FireBtn"));
    }

    [Fact]
    public void WallsAndBoreholesFireBackWithoutHurtingTheirOwnCamp()
    {
        // Stage 2 is locked until stage 1 is cleared, so the save marks it cleared.
        Game.Battle(GameMode.Story, 2, Game.Cleared(1));
        WallsCtrl walls = GameObject.Find("Walls").GetComponent<WallsCtrl>();
        // After 12 s of their fire, the walls and the borehole keep full hp (100 and 30). The hero
        // is hurt but alive, and its bar shows hp divided by hpMax.
        Game.Do("wait 12");
        Assert.Equal(100, walls.hp);
        Assert.Equal(30, GameObject.Find("Borehole").GetComponent<BoreholeCtrl>().hp);
        Assert.InRange(Hero.hp, 1, 34);
        Assert.Equal(1f / Hero.hpMax * Hero.hp, GameController.instance.protagonistCtrl.hpImage.fillAmount, 3);
    }

    [Fact]
    public void AnEnemysHpGrowsWithItsLevel()
    {
        Game.Battle(GameMode.Story, 1);
        // The borehole gets a Body child with a SpriteRenderer and stays inactive while its kind
        // and level are set. Only then is it activated, so anything that reads those fields on
        // activation sees level 5, which gives hpMax 45.
        GameObject go = new GameObject("Borehole");
        new GameObject("Body").AddComponent<SpriteRenderer>().transform.SetParent(go.transform);
        go.SetActive(false);
        BoreholeCtrl borehole = go.AddComponent<BoreholeCtrl>();
        borehole.enemyEnum = eEnemy.Borehole;
        borehole.enemylevel = 5;
        go.SetActive(true);
        Assert.Equal(45, borehole.hpMax);
    }

    [Fact]
    public void HazardsHurtAndKill()
    {
        Game.Battle(GameMode.Story, 1);
        // Injured(5) takes 35 down to 30 and swaps in the injured material; within 0.1 s the
        // default material is back.
        Hero.Injured(5);
        Assert.Equal("Other/Material/BodyMaterialInjured", Hero.transform.Find("Body").GetComponent<SpriteRenderer>().material.name);
        Assert.Equal(30, Hero.hp);
        Game.Do("wait 0.1");
        Assert.Equal("Sprites-Default", Hero.transform.Find("Body").GetComponent<SpriteRenderer>().material.name);
        // The hero stands still at the start for 30 s. The thunder cloud is partly faded, and the
        // strike leaves a thunder effect, a death effect at the hero's spot, the death sound and a
        // Defeated status.
        string thunder = Game.Do("wait 30", "show");
        Assert.InRange(GameObject.Find("CloudThunder(Clone)/Body").GetComponent<SpriteRenderer>().color.a, 0.01f, 0.99f);
        Assert.Contains("ThunderEffect(Clone)", thunder);
        Assert.Contains("DeathEffectProtagonist(Clone) (-8.00, -2.76)", thunder);
        Assert.Contains("Audio/Battle/Death", thunder);
        Assert.Equal(GameStatus.Defeated, GameController.instance.GetGameStatus());

        Game.Battle(GameMode.Story, 1);
        // The hero survives the long wait and the walk back left, and is only defeated 2 s later.
        Game.Do("key D down", "wait 0.8", "key D up", "wait 34", "key A down", "wait 0.9");
        Assert.False(Hero.isDeath);
        Game.Do("wait 2");
        Assert.Equal(GameStatus.Defeated, GameController.instance.GetGameStatus());
        Game.Battle(GameMode.Story, 1);
        // Moving the hero to height 101 counts as a death within 0.1 s.
        Hero.transform.position = new Vector3(0, 101);
        Game.Do("wait 0.1");
        Assert.True(Hero.isDeath);

        Game.Battle(GameMode.Endless, 1);
        // After 7 s of endless play, a spawned box rests at ground height and a spike exists. A
        // spike placed on the hero ends the game at once.
        Game.Do("wait 7");
        Assert.Equal(-2.76f, GameObject.Find("Box(Clone)").transform.position.y, 2);
        Assert.NotNull(GameObject.Find("Spiked(Clone)"));
        Object.Instantiate(Resources.Load<GameObject>("Battle/Prefab/Obstacle/Spiked"), Hero.transform.position, Quaternion.identity);
        Game.Do("wait 0.1");
        Assert.Equal(GameStatus.Defeated, GameController.instance.GetGameStatus());
    }

    [Fact]
    public void PlatformsCarryIceSlidesAndTheSwitchMovesItsTarget()
    {
        Game.Battle(GameMode.Story, 1);
        Transform platform = GameObject.Find("MovingPlatform/Body").transform;
        // The hero is set 1.2 above the platform's body. After one second it is still within 0.1
        // of the platform's x, having been carried 0.5 to 1.1 units; the windmill has turned
        // meanwhile.
        Hero.transform.position = platform.position + new Vector3(0, 1.2f);
        float start = Hero.transform.position.x;
        Game.Do("wait 1");
        Assert.InRange(Hero.transform.position.x - platform.position.x, -0.1f, 0.1f);
        Assert.InRange(Hero.transform.position.x - start, 0.5f, 1.1f);
        Assert.NotEqual(0, GameObject.Find("Windmill/Body").transform.rotation.eulerAngles.z);

        // With no key held, the hero placed at x 2 slides to 3.2 within a second.
        Hero.transform.position = new Vector3(2, -2.8f);
        Game.Do("wait 1");
        Assert.Equal(3.2f, Hero.transform.position.x, 1);

        // Standing at x 12 triggers the switch: the gate sits at (14, 2) turned 90 degrees, the
        // button sound plays and the switch turns red.
        Hero.transform.position = new Vector3(12, -2.8f);
        string switched = Game.Do("wait 2", "show");
        Assert.Contains("Gate (14.00, 2.00) rot 90", switched);
        Assert.Contains("Audio/Battle/Btn", switched);
        Assert.Equal(Color.red, GameObject.Find("SwitchBtn").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void StoryVictorySavesAndReportsAndDeathCountsADefeat()
    {
        // Stage 5 needs stages 1 to 4 cleared and sits on page one, so Battle clicks StageBtn5.
        Game.Battle(GameMode.Story, 5, Game.Cleared(4));
        string result = Game.Do("key D down", "wait 1.5", "key Space down", "wait 8", "show");
        Assert.Contains("ContentText (0.00, 100.00) \"Victory\"", result);
        Assert.Contains("MenuBtn", result);
        Assert.Contains("NextBtn", result);
        Assert.DoesNotContain("AgainBtn", result);
        // Index 4 is stage 5, zero-based.
        Assert.Equal(1, Saved.storyStageProgress[4].progress);
        Assert.Contains("best 5", Game.Do("click MenuBtn", "wait 0.1", "click PlayGameBtn", "click StoryBtn", "click StoryLeaderboardBtn"));
        Assert.Contains("YOUR_ACHIEVEMENT_STORY_1_1_ID: 100%", Game.Do("click SelectModeBtn", "click MenuBtn", "click AchievementBtn"));

        Game.Battle(GameMode.Story, 1);
        // Walking left defeats the hero within 4 s. The result offers Again but not Next, and
        // stage 1's defeat count in the save becomes 1.
        result = Game.Do("key A down", "wait 4", "show");
        Assert.Contains("\"Defeated\"", result);
        Assert.Contains("AgainBtn", result);
        Assert.DoesNotContain("NextBtn", result);
        Assert.Equal(1, Saved.storyStageProgress[0].defCount);
        // Before Again reloads the stage, the save location now names the save file itself rather
        // than a folder. The retry must still finish without a LoadingPanel left open.
        System.Environment.SetEnvironmentVariable("MELDAVIK_SAVES", Game.SaveFile);
        Game.Do("click AgainBtn", "wait 2", "key A down", "wait 4");
        Assert.Null(GameObject.Find("LoadingPanel"));
    }

    [Fact]
    public void AClearedStageIsNotSavedAgainAndTheLastHasNoNext()
    {
        // For stage 30, Battle clicks ArrowRightBtn twice ((30 - 1) / 10 = 2) and then StageBtn10.
        // The save is deleted first, so a file showing up after the defeat would mean the cleared
        // stage was written again.
        Game.Battle(GameMode.Story, 30, Game.Cleared(30));
        File.Delete(Game.SaveFile);
        Game.Do("key A down", "wait 4");
        Assert.False(File.Exists(Game.SaveFile));
        Game.Battle(GameMode.Story, 30, Game.Cleared(30));
        // Putting the hero on the door wins, but the last stage offers no Next button, and the
        // story leaderboard still holds no score.
        Hero.transform.position = GameObject.Find("VictoryDoor").transform.position;
        string result = Game.Do("wait 3", "show");
        Assert.Contains("\"Victory\"", result);
        Assert.DoesNotContain("NextBtn", result);
        Assert.DoesNotContain("best", Game.Do("click MenuBtn", "wait 0.1", "click PlayGameBtn", "click StoryBtn", "click StoryLeaderboardBtn"));
    }

    [Fact]
    public void EndlessStagesScoreSpeedUpAndSaveTheBest()
    {
        Game.Battle(GameMode.Endless, 2);
        // Endless stage 2 has no walk slider, and its score reaches 4 after 2 s.
        Assert.Null(GameObject.Find("RemoteWalk"));
        Game.Do("wait 2");
        Assert.Equal(4, StageBase.instance.GetScore());
        // Holding SlowBtn for a second pulls the hero back to -9. After release it returns to -8,
        // and the walk animation runs at 1.44.
        Game.Do("press SlowBtn", "wait 1");
        Assert.Equal(-9, Hero.transform.position.x, 1);
        Game.Do("release SlowBtn", "wait 3");
        Assert.Equal(-8, Hero.transform.position.x, 2);
        Assert.Contains("anim Walk speed 1.44", Game.Do("show"));
        // A score above the stored best shows in green, is saved under endless index 1 and reaches
        // the leaderboard.
        string result = Game.Do("wait 8", "show");
        Assert.Contains("\"<color=green>NewScore: ", result);
        int score = StageBase.instance.GetScore();
        Assert.Equal(score, Saved.endlessStageProgress[1].score);
        Assert.Contains("best " + score, Game.Do("click MenuBtn", "wait 0.1", "click PlayGameBtn", "click EndlessBtn", "click EndlessStagePanel/StageBtn2/LeaderboardBtn"));

        Game.Battle(GameMode.Endless, 2);
        // A jump at 8 s keeps the hero alive, and the score reads 22 three seconds later.
        Game.Do("wait 8", "click JumpBtn", "wait 3");
        Assert.False(Hero.isDeath);
        Assert.Equal(22, StageBase.instance.GetScore());

        // The seeded best of 500 is higher than this run's score. The result shows the score in
        // red, and the save keeps 500.
        MeldavikData save = Game.Cleared(0);
        save.endlessStageProgress[0].score = 500;
        Game.Battle(GameMode.Endless, 1, save);
        result = Game.Do("wait 1", "key A down", "wait 4", "show");
        Assert.Contains("\"<color=red>Score:" + StageBase.instance.GetScore() + "</color>\"", result);
        Assert.Equal(500, Saved.endlessStageProgress[0].score);
    }

    [Fact]
    public void TheBossHpBarSlidesInFallsWithHitsAndItsDeathWins()
    {
        Game.Battle(GameMode.Story, 2, Game.Cleared(1));
        Assert.Contains("BossHp (0.00, 400.00)", Game.Do("show"));
        // One shot takes the boss bar to 0.55. Three shots, spaced past the cooldown, destroy the
        // walls and win, saving stage 2 as cleared.
        Game.Do("click FireBtn", "wait 1");
        Assert.Equal(0.55f, Game.Find<Image>("BossHp/HpImage").fillAmount, 2);
        Game.Do("wait 7.5", "click FireBtn", "wait 8.5", "click FireBtn", "wait 1");
        Assert.Null(GameObject.Find("Walls"));
        Assert.Equal(GameStatus.Victory, GameController.instance.GetGameStatus());
        Assert.Equal(1, Saved.storyStageProgress[1].progress);
    }

    [Fact]
    public void TheTimedStageOpensItsDoorAtZero()
    {
        // Stage 20 is on page two: one ArrowRightBtn click, then StageBtn10.
        Game.Battle(GameMode.Story, 20, Game.Cleared(19));
        Assert.Equal("Time: 10", Game.Find<Text>("TimeText").text);
        Game.Do("wait 5");
        Assert.Equal("Time: 5", Game.Find<Text>("TimeText").text);
        Assert.Null(GameObject.Find("VictoryDoor"));
        // The door appears only once the 10 s timer has run out, and 1.2 s later the timer panel
        // sits at (0, 500).
        Game.Do("wait 5.2");
        Assert.NotNull(GameObject.Find("VictoryDoor"));
        Game.Do("wait 1.2");
        Assert.Equal(new Vector2(0, 500), ((RectTransform)GameObject.Find("TimePanel").transform).anchoredPosition);
        Game.Do("key D down", "wait 1.5");
        Assert.Equal(GameStatus.Victory, GameController.instance.GetGameStatus());
    }

    [Fact]
    public void SettingAndResultButtons()
    {
        Game.Battle(GameMode.Story, 1);
        // While the settings panel is open, time is stopped and the held key does nothing. After
        // Resume, one second of walking moves the hero 4 units.
        Game.Do("key D down", "click SettingBtn", "wait 1");
        Assert.Equal(-8, Hero.transform.position.x);
        Assert.Equal(0, Time.timeScale);
        Game.Do("click ResumeBtn", "wait 1");
        Assert.Equal(-4, Hero.transform.position.x, 1);
        Game.Do("click SettingBtn", "click ExitBtn", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("Main"));

        Game.Battle(GameMode.Story, 1);
        // Next loads stage 2. In the following runs, Again reloads stage 2 in GameReady, and Menu
        // returns to Main with time running again.
        Game.Do("key D down", "wait 1.5", "key Space down", "wait 8", "click NextBtn", "wait 0.1");
        Assert.NotNull(GameObject.Find("Stage_2(Clone)"));
        Game.Do("wait 2", "key A down", "wait 1", "key Space down", "wait 3", "click SettingBtn", "click AgainBtn", "wait 0.1");
        Assert.NotNull(GameObject.Find("Stage_2(Clone)"));
        Assert.Equal(GameStatus.GameReady, GameController.instance.GetGameStatus());
        Game.Do("wait 2", "key A down", "wait 1", "key Space down", "wait 3", "click SettingBtn", "click MenuBtn", "wait 0.1");
        Assert.NotNull(GameObject.Find("Main"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheInterstitialShowsASecondAfterTheResultAsks()
    {
        Game.Battle(GameMode.Story, 1);
        // After a defeat, the interstitial shows between 0.9 and 1.1 s after the request. A second
        // request prints nothing within 1.2 s.
        Game.Do("key A down", "wait 4");
        Assert.DoesNotContain("Interstitial", Game.Do("send Result RequestInterstitial", "wait 0.9"));
        Assert.Contains("Interstitial ad shown", Game.Do("wait 0.2"));
        Assert.DoesNotContain("Interstitial", Game.Do("send Result RequestInterstitial", "wait 1.2"));
    }
}
