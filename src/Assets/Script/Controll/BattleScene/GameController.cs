/*
 * Scene-wide controller for a battle. Awake publishes the singleton and sets up ads and bullet
 * pooling. Start builds the stage prefab for the current mode and stage index, then runs a
 * Ready/GO countdown that keeps the protagonist's remote input off until the status becomes
 * GameStart. SetGameStatus passes each status change to the stage, freezes every registered
 * organism on a result, and shows the result panel two seconds later. StageVictory and
 * StageDefeated update saved progress and report to the cloud save and leaderboards. The remaining
 * public methods are UI handlers that pause through Time.timeScale or reload scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using MeldavikYu.Color;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

/// <summary>
/// 戰鬥遊戲控制：如關卡顯示ＧＯ，死亡時通知各控制做後續動作
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. MoveCtrl and OrganismBase reach this controller through it.
    /// </summary>
    public static GameController instance;

    /// <summary>
    /// 遊戲的ＵＩ
    /// </summary>
    public GameObject stageRoot;
    /// <summary>
    /// 主角控制
    /// </summary>
    public ProtagonistCtrl protagonistCtrl;
    public GameObject protagonistHp;
    /// <summary>
    /// 關卡計時時時間　顯示　
    /// </summary>
    public Text gameTimerText;
    /// <summary>
    /// 設定的UI
    /// </summary>
    public GameObject settingPanel;
    /// <summary>
    /// 搖桿滑動
    /// </summary>
    public Slider walkSlider;
    /// <summary>
    /// 遙控器
    /// </summary>
    public GameObject remoteObj;
    /// <summary>
    /// 勝利與失敗結算畫面
    /// </summary>
    public ResultCtrl resultCtrl;
    /// <summary>
    /// 行走與跳躍遙控器ＵＩ
    /// </summary>
    public GameObject remoteWalk, remoteJump;
    /// <summary>
    /// 遙控器的發射按鈕
    /// </summary>
    public Button remoteFireBtn;
    /// <summary>
    /// 遙控器發射按鈕的冷卻時間
    /// </summary>
    public Image fireCDBlack;
    /// <summary>
    /// 攝影機控制
    /// </summary>
    public CameraRootCtrl cameraRootCtrl;
    /// <summary>
    /// 目前遊戲狀態
    /// </summary>
    private GameStatus mGameStatus;
    /// <summary>
    /// 遙控器發射子彈是否最cd
    /// </summary>
    private bool isBulletCD = false;
    /// <summary>
    /// 每個關卡的相關角色控制
    /// </summary>
    private StageBase mStageBase;
    /// <summary>
    /// 遊戲資料庫
    /// </summary>
    private GameData gameData;

    /// <summary>
    /// Pool of death effects. The index passed to UseDeathEffect (an organism's deathNb) picks a
    /// prefab: 0 is the ordinary effect and 1 is the protagonist's.
    /// </summary>
    private ParticleRecycle deathEffectRecycle = new ParticleRecycle
        (
            new string[]
            {
                "Battle/Prefab/DeathEffect/DeathEffect",
                "Battle/Prefab/DeathEffect/DeathEffectProtagonist",
            }
        );
    /// <summary>
    /// 所有場景中的　生物　參考
    /// </summary>
    public static ArrayList organismAL = new ArrayList();

    void Awake()
    {
        gameData = GameData.instance;

        AdmobCtrl.instance.Initialize();
        
        instance = this;
        //初始化子彈回收
        BulletController.instance.SetBulletRecycle();
    }

    void Start()
    {
        // CreateStage must run before the countdown, because the countdown ends in
        // SetGameStatus(GameStart), which calls mStageBase.GameStart().
        CreateStage();
        StartCoroutine(GameTimer());
    }

    void Update()
    {
        UpdateMainCameraPos();
    }
    /// <summary>
    /// 檢查是什麼平台　來設置遙控器顯示與否
    /// </summary>
    private void InspectPlatform()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                remoteObj.SetActive(true);
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                remoteObj.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// 關卡開始時倒數
    /// </summary>
    /// <returns></returns>
    IEnumerator GameTimer()
    {
        SetGameStatus(GameStatus.GameReady);
        // Remote input stays off for the whole countdown and is turned back on just before
        // GameStart.
        protagonistCtrl.isRemote = false;
        gameTimerText.gameObject.SetActive(true);
        //依序顯示ＧＯ字串
        yield return StartCoroutine(RunGameTimerText(0, "Ready", Color.green, 0.2f));
        yield return StartCoroutine(RunGameTimerText(1, "GO", Color.red, 0f));
        yield return StartCoroutine(RunGameTimerText(0, "GO", Color.red, 0.2f));
        gameTimerText.gameObject.SetActive(false);
        protagonistCtrl.isRemote = true;
        SetGameStatus(GameStatus.GameStart);
    }
    /// <summary>
    /// 讓字串縮放顯示
    /// </summary>
    /// <param name="targetY">縮放大小</param>
    /// <param name="waitTime">開始前等待時間</param>
    /// <returns></returns>
    IEnumerator RunGameTimerText(float targetY, string content, Color color, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        gameTimerText.text = content;
        gameTimerText.color = color;
        float scaleY = gameTimerText.transform.localScale.y;
        // The exact comparison ends the loop because MoveTowards returns the target itself once it
        // is within one step. At 3 units per second, a full 1-to-0 shrink takes about a third of a
        // second.
        while (scaleY != targetY)
        {
            scaleY = Mathf.MoveTowards(scaleY, targetY, Time.deltaTime * 3);
            gameTimerText.transform.localScale = new Vector3(1, scaleY, 1);
            yield return null;
        }
    }

    IEnumerator IE_Result(string content, bool isMenu, bool isNext, bool isAgain)
    {
        // The wait uses scaled time, so the result panel is held back while the game is paused.
        yield return new WaitForSeconds(2f);
        resultCtrl.Set(content, isMenu, isNext, isAgain);
    }


    /// <summary>
    /// 建立指定關卡
    /// </summary>
    public void CreateStage()
    {
        // Physics is off while the protagonist is placed at the stage's start position, and is
        // turned back on afterwards.
        protagonistCtrl.SetSimulated(false);
        // selectStageIndex is zero-based but the prefab names are one-based. For example, Story
        // mode with index 0 loads "Stage/Story/Stage_1".
        var stagePrefab = Resources.Load<GameObject>("Stage/" + gameData.gameMode + "/Stage_" + (gameData.selectStageIndex + 1));
        GameObject obj = Instantiate(stagePrefab, stageRoot.transform);
        mStageBase = obj.GetComponent<StageBase>();  //取得關卡腳本
        // Places the stage at stageRoot's origin, with no rotation and unit scale.
        obj.transform.DefaultTransform();
        protagonistCtrl.transform.position = mStageBase.protagonistPos;
        protagonistCtrl.SetSimulated(true);
    }
    /// <summary>
    /// 設置遊戲目前的狀態
    /// </summary>
    /// <param name="value">目前的狀態</param>
    public void SetGameStatus(GameStatus value)
    {
        // The status is stored before the dispatch, so GetGameStatus already returns the new value
        // inside the stage hooks. GameReady only stores the status.
        mGameStatus = value;
        switch (gameData.gameMode)
        {
            case GameMode.Story:
                switch (mGameStatus)
                {
                    case GameStatus.GameStart:
                        mStageBase.GameStart();
                        break;
                    case GameStatus.Victory:
                        StartCoroutine(IE_Result
                            (
                                "Victory", 
                                true, 
                                gameData.selectStageIndex + 1 < gameData.meldavikData.storyStageProgress.Length, 
                                false
                            ));
                        mStageBase.Victory();
                        DisableAllMeldavikObj();
                        break;
                    case GameStatus.Defeated:
                        StartCoroutine(IE_Result("Defeated", true, false, true));
                        mStageBase.Defeated();
                        DisableAllMeldavikObj();
                        break;
                }
                break;
            case GameMode.Endless:
                switch (mGameStatus)
                {
                    case GameStatus.GameStart:
                        mStageBase.GameStart();
                        break;
                    // In Endless mode, both outcomes show a score screen with Menu and Again
                    // buttons, and call the stage's Victory hook.
                    case GameStatus.Victory:
                    case GameStatus.Defeated:
                        int score = mStageBase.GetScore();
                        // Compared with the saved record. For example, a record of 120 and a score
                        // of 150 show "NewScore: 150" in green; a score of 100 shows "Score:100"
                        // in red.
                        bool isNewRecord = score > GetStageProgress(GameMode.Endless).score;
                        StartCoroutine(IE_Result
                            (
                                isNewRecord ? ("NewScore: " + score).SetColor(MeldavikYu.Color.StringColor.EColor.Green) : ("Score:" + score).SetColor(MeldavikYu.Color.StringColor.EColor.Red),
                                true,
                                false,
                                true));
                        mStageBase.Victory();
                        DisableAllMeldavikObj();
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// 取得遊戲目前的狀態
    /// </summary>
    public GameStatus GetGameStatus()
    {
        return mGameStatus;
    }
    /// <summary>
    /// 取得　關卡　進度參考資料
    /// </summary>
    /// <param name="value">遊戲模式： Endless無盡模式者　,  Story劇情模式者</param>
    /// <returns></returns>
    public SStageProgress GetStageProgress(GameMode value)
    {
        switch (value)
        {
            // Any mode that is not Endless falls through to the story progress entry for the
            // selected stage.
            default:
            case GameMode.Story:
                return gameData.meldavikData.storyStageProgress[gameData.selectStageIndex];
            case GameMode.Endless:
                return gameData.meldavikData.endlessStageProgress[gameData.selectStageIndex];
        }
    }
    /// <summary>
    /// 關卡勝利
    /// </summary>
    /// <param name="score">關卡分數，無盡模式專用</param>
    public void StageVictory(int score)
    {
        GPGController.instance.Log("StageVictory");
        switch (gameData.gameMode)
        {
            case GameMode.Story:
                // Rewards and reports happen only on the first clear; after that, progress is 1
                // and repeat wins change nothing.
                if (gameData.meldavikData.storyStageProgress[gameData.selectStageIndex].progress == 0)
                {
                    GPGController.instance.Saving();
                    gameData.meldavikData.storyStageProgress[gameData.selectStageIndex].progress = 1;
                    GPG_CloudSaveSystem.Instance.SaveToCloud();
                    //送入關卡排行榜
                    Social.ReportScore((gameData.selectStageIndex + 1), "YOUR_STAGE_LEADERBOARD_ID", (success) =>
                    {
                        if (success)
                        {
                            GPGController.instance.Log("送入關卡排行榜成功");
                        }
                        else
                        {
                            GPGController.instance.Log("送入關卡排行榜失敗");
                        }
                    });
                    //送入型態成就進度
                    int index = gameData.selectStageIndex;
                    // An achievement is sent only when the table has an entry for this stage and
                    // that entry is not empty.
                    if(index < AchievementRecord.Data.Length)
                    {
                        if (AchievementRecord.Data[index] != string.Empty)
                        {
                            // The value 100 reports the achievement as fully complete.
                            Social.ReportProgress(AchievementRecord.Data[index], 100, (success) =>
                            {
                                if (success)
                                {
                                    GPGController.instance.Log("送入成就進度成功");
                                }
                                else
                                {
                                    GPGController.instance.Log("送入成就進度失敗");
                                }
                            });
                        }
                    }
                }
                break;
            case GameMode.Endless:
                // Saves and reports only a new high score for the selected endless stage.
                if (score > gameData.meldavikData.endlessStageProgress[gameData.selectStageIndex].score)
                {
                    GPGController.instance.Saving();
                    gameData.meldavikData.endlessStageProgress[gameData.selectStageIndex].score = score;
                    GPG_CloudSaveSystem.Instance.SaveToCloud();
                    //送入個關卡的排行榜
                    Social.ReportScore(score, gameData.GetLeaderboardKey(gameData.selectStageIndex), (success) =>
                    {
                        if (success)
                        {
                            GPGController.instance.Log("送入排行榜成功");
                        }
                        else
                        {
                            GPGController.instance.Log("送入排行榜失敗");
                        }
                    });
                }
                break;
        }
    }
    /// <summary>
    /// 關卡失敗
    /// </summary>
    public void StageDefeated()
    {
        switch (gameData.gameMode)
        {
            case GameMode.Story:
                // Defeats are counted only until the story stage has been cleared.
                if (gameData.meldavikData.storyStageProgress[gameData.selectStageIndex].progress == 0)
                {
                    gameData.meldavikData.storyStageProgress[gameData.selectStageIndex].defCount += 1;
                    GPG_CloudSaveSystem.Instance.SaveToCloud();
                }
                break;
            case GameMode.Endless:
                break;
        }
    }
    /// <summary>
    /// 刷新攝影機位置
    /// </summary>
    public void UpdateMainCameraPos()
    {
        // Runs only during GameStart. The protagonist's position is clamped to [0, mapWidth] × [0,
        // mapHeight], and the camera keeps its own z. Each frame the camera covers 20% of the
        // remaining gap, for example x 0 → 2 → 3.6 toward 10, so the smoothing depends on frame
        // rate.
        if (mGameStatus == GameStatus.GameStart)
        {
            Vector3 p = protagonistCtrl.transform.position;
            Vector3 a = cameraRootCtrl.transform.position;
            float lerpX = p.x;
            float lerpY = p.y;
            float lerpZ = a.z;
            if (lerpX < 0) lerpX = 0;
            else if (lerpX > mStageBase.mapWidth) lerpX = mStageBase.mapWidth;
            if (lerpY < 0) lerpY = 0;
            else if (lerpY > mStageBase.mapHeight) lerpY = mStageBase.mapHeight;

            cameraRootCtrl.transform.position = Vector3.Lerp(a, new Vector3(lerpX, lerpY, lerpZ), 0.2f);
        }
    }
    /// <summary>
    /// 滑動搖桿時與人類行走的連接
    /// </summary>
    public void OnWalkSliderDown()
    {
        float f = walkSlider.value;
        // -0.1 to remoteSensitive (0.1) is a dead zone that stops walking. Below -0.1 walks left
        // and above 0.1 walks right. A value of exactly ±0.1 matches no branch and sends nothing.
        if (f > -0.1f && f < remoteSensitive)
        {
            protagonistCtrl.RemoteController(RemoteKeyCode.StopWalk);
        }
        else if (f < -0.1f)
        {
            protagonistCtrl.RemoteController(RemoteKeyCode.Left);
        }
        else if (f > remoteSensitive)
        {
            protagonistCtrl.RemoteController(RemoteKeyCode.Right);
        }
    }
    /// <summary>
    /// 設置玩家血條是否顯示
    /// </summary>
    /// <param name="isActive"></param>
    public void SetProtagonistHp(bool isActive)
    {
        protagonistHp.SetActive(isActive);
    }
    /// <summary>
    /// 設定要裝備的子彈型態
    /// </summary>
    /// <param name="value"></param>
    public void SetBullet(eBullet value)
    {
        protagonistCtrl.SetBullet(value);
        // eBullet.None hides the fire button. Any other bullet loads its icon and slides the
        // button into view.
        if (value == eBullet.None)
        {
            remoteFireBtn.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(IE_ArmedBullet());

        }
    }
    /// <summary>
    /// 武器裝備完成時
    /// </summary>
    /// <returns></returns>
    IEnumerator IE_ArmedBullet()
    {
        Vector2 firePos = remoteFireBtn.image.rectTransform.anchoredPosition;
        // The bullet's name fills both placeholders. For a bullet named X the path is
        // "Battle/Bullet/X/Icon/XIcon".
        remoteFireBtn.transform.Find("BulletIcon").GetComponent<Image>().sprite =
            Resources.Load<Sprite>(string.Format("Battle/Bullet/{0}/Icon/{0}Icon", protagonistCtrl.bulletData.bullet));
        //武器裝備，顯示本來隱藏的武器按鈕，並往上移動出來
        remoteFireBtn.gameObject.SetActive(true);
        // Slides the button's anchored y to -350 at 120 units per second. For example, starting
        // from -500 takes 1.25 s.
        float posY = firePos.y, targetPosY = -350;
        while (posY != targetPosY)
        {
            posY = Mathf.MoveTowards(posY, targetPosY, Time.deltaTime * 120);
            remoteFireBtn.image.rectTransform.anchoredPosition = new Vector2(firePos.x, posY);
            yield return null;
        }
        StopCoroutine("IE_ArmedBullet");
    }
    /// <summary>
    /// 裝備武器後的遙控器按鈕發射子彈
    /// </summary>
    public void Fire()
    {
        // isBulletCD blocks repeat shots until IE_FireCD has counted down the bullet's cooldown.
        if (!isBulletCD)
        {
            isBulletCD = true;
            protagonistCtrl.FireBullet();
            StartCoroutine(IE_FireCD());
        }
    }
    /// <summary>
    /// 發射子彈冷卻時間
    /// </summary>
    /// <returns></returns>
    IEnumerator IE_FireCD()
    {
        float time = protagonistCtrl.bulletData.cd;
        while (time > 0)
        {
            time -= Time.deltaTime;
            // The fill is the remaining fraction of the cooldown. For example, cd 2 with 1 s left
            // gives 0.5, so the dark overlay drains from full to empty.
            fireCDBlack.fillAmount = 1 / protagonistCtrl.bulletData.cd * time;
            yield return null;
        }
        isBulletCD = false;
    }

    /// <summary>
    /// 關閉遊戲中的人與物的腳本,主要處理勝利時不可動等功能
    /// </summary>
    public void DisableAllMeldavikObj()
    {
        // Iterates a copy, because DisableObj sets enabled = false, whose OnDisable removes the
        // organism from organismAL while the loop is running.
        ArrayList al = organismAL.Clone() as ArrayList;
        foreach (IOrganism obj in al)
        {
            obj.DisableObj();
        }
    }
    /// <summary>
    /// 生物死亡時的特效使用
    /// </summary>
    /// <param name="index">特效的編號</param>
    /// <param name="pos"></param>
    public void UseDeathEffect(int index, Vector2 pos)
    {
        deathEffectRecycle.Use(index, pos);
    }

    /// <summary>
    /// 放開滑動搖桿時
    /// </summary>
    public void OnWalkSliderUp()
    {
        // Zero falls inside the dead zone, so releasing the stick stops walking.
        walkSlider.value = 0;
        OnWalkSliderDown();
    }
    /// <summary>
    /// 搖桿跳按鈕
    /// </summary>
    public void OnJumpBtn()
    {
        protagonistCtrl.RemoteController(RemoteKeyCode.Jump);

    }
    /// <summary>
    /// 遙控器發射鈕
    /// </summary>
    public void OnFireBtn()
    {
        protagonistCtrl.Fire();
    }
    /// <summary>
    /// 遊戲設定面版的呼叫退出鈕
    /// </summary>
    public void OnMenuBtn()
    {
        // Time.timeScale is global and outlives the scene load, so the pause from the settings
        // panel must be cleared here.
        Time.timeScale = 1;
        SceneManager.LoadScene("Main");
    }
    /// <summary>
    /// 遊戲輸贏結算時的下一關按鈕
    /// </summary>
    public void OnNextBtn()
    {
        // Advancing the index before reloading makes CreateStage load the following stage's
        // prefab.
        GameData.instance.selectStageIndex += 1;
        OnAgain();
    }
    /// <summary>
    /// 遊戲設定面版的再來一次按鈕
    /// </summary>
    public void OnAgain()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Battle");
    }
    /// <summary>
    /// 遊戲設定面版的設定鈕
    /// </summary>
    /// <param name="isActive">面版是否顯示
    /// </param>
    public void OnSettingBtn(bool isActive)
    {
        // A time scale of 0 freezes scaled-time movement, the coroutines' WaitForSeconds, and
        // deltaTime-based motion while the panel is open.
        Time.timeScale = isActive ? 0 : 1;  //暫停遊戲時間
        settingPanel.SetActive(isActive);
    }
    /// <summary>
    /// 遊戲設定面版的還原時間按鈕
    /// </summary>
    public void OnExitBtn()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Main");
    }
    /// <summary>
    /// 設置行走與跳躍的ＵＩ是否顯示連接
    /// </summary>
    /// <param name="isWalk">行走的ＵＩ是否顯示</param>
    /// <param name="isJump">跳躍的ＵＩ是否顯示</param>
    public void SetRemote(bool isWalk, bool isJump)
    {
        remoteWalk.SetActive(isWalk);
        remoteJump.SetActive(isJump);
    }
    /// <summary>
    /// The same threshold is used both for the right turn and for the upper edge of the stop zone
    /// in OnWalkSliderDown.
    /// </summary>
    private const float remoteSensitive = 0.1f; //遙控器滑動超過幾才判定左右搖桿的區分器
}
 

/// <summary>
/// Transform extension helpers. SetParentDefaultTransform reparents first and then resets the local
/// values, so the object ends up exactly at the new parent's origin at unit scale.
/// </summary>
public static class StaticController
{
    /// <summary>
    /// 重置角色回本位
    /// </summary>
    public static void DefaultTransform(this Transform trans)
    {
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }
    public static void SetParentDefaultTransform(this Transform trans,Transform target)
    {
        trans.SetParent(target);
        trans.DefaultTransform();
    }
}
