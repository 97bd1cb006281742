/*
 * Runs the main menu scene: it toggles the mode, story and endless panels, pages the story stage
 * buttons ten at a time, and stores the chosen mode and stage index in GameData before loading the
 * Battle scene. Start wires up buttons found by name under the stage panels, then fills their
 * texts from GameData's progress, so the Link calls must come before the Update calls.
 * selectMapValue is the shared page index: the arrow buttons move it, and both the button texts
 * and the stage index depend on it. Leaderboards and achievements open through the Google Play
 * Games UI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainController : MonoBehaviour
{
    //滾輪Menu
    public GameObject selectModePanel;
    //遊戲Menu
    public GameObject playGamePanel;
    //劇情Menu
    public GameObject storyPanel;
    //無限Menu
    public GameObject endlessPanel;
    //關卡Menu
    public GameObject storyStagePanel;
    public GameObject endlessStagePanel;
    //排行Manu
    public GameObject endlessRankPanel;
    public GameObject endlessRankInfo;
    public GameObject endlessRankLoading;
    public EndlessRankData[] endlessRankData;
    //版號Menu
    public GameObject versionPanel;
    //選單文字
    public Text stageTitleNameText;
    //選單按鈕
    public Button mapArrowLeftBtn;
    public Button mapArrowRightBtn;
    //文字
    private int _selectMapValue;
    /// <summary>
    /// The setter clamps to 0..mapMax, and the arrow buttons are disabled at mapMax - 1, so paging
    /// with them stays within 0..mapMax-1.
    /// </summary>
    public int selectMapValue {
        get
        {
            return _selectMapValue;
        }
        private set
        {
            _selectMapValue = value;
            if (_selectMapValue < 0) _selectMapValue = 0;
            if (_selectMapValue > mapMax) _selectMapValue = mapMax;
        }
    }
    /// <summary>
    /// Page count: with 30 stages, Initialize computes floor(29 / 10) + 1 = 3.
    /// </summary>
    private int mapMax;
    public Text nickNameText;
    public Text versionText;
    //關卡
    private StageBtnS[] storyStageBtns;
    private StageBtnS[] endlessStageBtns;
    //其他
    private GameData gameData;

    private void Awake()
    {
        gameData = GameData.instance;
        nickNameText.text = GooglePlayGames.PlayGamesPlatform.Activate().GetUserDisplayName();
        versionText.text = string.Format("Version:{0}", gameData.version);
    }

    private void Start()
    {
        // Initialize must run before InspectArrowBtn, which reads mapMax, and the Link methods
        // must run before the Update methods, which read the button arrays.
        Initialize();
        LinkStoryStageBtn();
        LinkEndlessStageBtn();
        UpdateStoryStageText();
        UpdateEndlessStageText();
        InspectArrowBtn();
        selectModePanel.SetActive(false);
        playGamePanel.SetActive(false);
        storyPanel.SetActive(false);
        endlessPanel.SetActive(false);
    }

    private void Initialize()
    {
        // mapMax is still 0 at this point, so the setter clamps to 0, which is also the value
        // being assigned.
        selectMapValue = 0;
        mapMax = Mathf.FloorToInt((gameData.meldavikData.storyStageProgress.Length - 1) / 10.0f) + 1;
    }

    private void UpdateStoryStageText()
    {
        int startStageNo = selectMapValue * 10 + 1;
        int endStageNo = (selectMapValue + 1) * 10;
        if (endStageNo > gameData.meldavikData.storyStageProgress.Length) endStageNo = gameData.meldavikData.storyStageProgress.Length;

        // With selectMapValue 1 and 30 stages, this shows "Page 2 / 3".
        stageTitleNameText.text = string.Format("Page {0} / {1}", selectMapValue + 1, Mathf.Ceil(gameData.meldavikData.storyStageProgress.Length / 10.0f));

        for (int i=0; i<storyStageBtns.Length; i++)
        {
            // Example: page 1, button 4 gives index 14 and label 15, and it unlocks only if stage
            // 14 (index 13) has progress above 0; the first stage is always unlocked.
            int index = selectMapValue * 10 + i;
            if (index >= 0 && index < gameData.meldavikData.storyStageProgress.Length)
            {
                storyStageBtns[i].stageBtn.gameObject.SetActive(true);
                bool isUnlocked = true;
                if(index == 0)
                {
                    storyStageBtns[i].stageBtn.interactable = true;
                }
                else
                {
                    isUnlocked = gameData.meldavikData.storyStageProgress[index-1].progress > 0;
                }
                // Cleared stages (progress above 0) get a yellow tint and a red Def count; locked
                // stages show "?" and hide the count.
                storyStageBtns[i].stageBtn.image.color = gameData.meldavikData.storyStageProgress[index].progress > 0 ? new Color(1.0F, 1.0F, 0.5F, 1) : Color.white;
                storyStageBtns[i].stageBtn.interactable = isUnlocked;
                storyStageBtns[i].levelText.text = string.Format("{0}", isUnlocked ? (startStageNo + i).ToString() : "?");
                storyStageBtns[i].contentText.text = string.Format("Def:{0}", gameData.meldavikData.storyStageProgress[index].defCount);
                storyStageBtns[i].contentText.color = gameData.meldavikData.storyStageProgress[index].progress > 0 ? Color.red : Color.gray;
                storyStageBtns[i].contentText.enabled = isUnlocked;
            }
            else
            {
                // Buttons past the last stage are hidden, for example on a final page with fewer
                // than ten stages.
                storyStageBtns[i].stageBtn.gameObject.SetActive(false);
            }
        }
    }

    private void UpdateEndlessStageText()
    {
        // Loops up to singleEndlessStageMax, so endlessStagePanel needs at least two children.
        for (int i = 0; i < GameData.singleEndlessStageMax; i++)
        {
            endlessStageBtns[i].contentText.text = string.Format("BestScore: {0}", gameData.meldavikData.endlessStageProgress[i].score);
        }
    }


    private void LinkStoryStageBtn()
    {
        // Children must be named StageBtn1, StageBtn2 and so on, each with LevelText and
        // ContentText inside; otherwise Find returns null and GetComponent then throws.
        storyStageBtns = new StageBtnS[storyStagePanel.transform.childCount];
        for(int i = 0; i < storyStageBtns.Length; i++)
        {
            storyStageBtns[i].levelText = storyStagePanel.transform.Find(string.Format("StageBtn{0}/LevelText", i + 1)).GetComponent<Text>();
            storyStageBtns[i].contentText = storyStagePanel.transform.Find(string.Format("StageBtn{0}/ContentText", i + 1)).GetComponent<Text>();
            storyStageBtns[i].stageBtn = storyStagePanel.transform.Find(string.Format("StageBtn{0}", i + 1)).GetComponent<Button>();
            // Copies i so each listener keeps its own button number rather than the loop
            // variable's final value.
            int index = i;
            storyStageBtns[i].stageBtn.onClick.AddListener(() => { OnStoryStageBtn(index); });
        }
    }

    private void LinkEndlessStageBtn()
    {
        // Uses the same naming as the story buttons, plus a LeaderboardBtn inside each one.
        endlessStageBtns = new StageBtnS[endlessStagePanel.transform.childCount];
        for (int i = 0; i < endlessStageBtns.Length; i++)
        {
            endlessStageBtns[i].levelText = endlessStagePanel.transform.Find(string.Format("StageBtn{0}/LevelText", i + 1)).GetComponent<Text>();
            endlessStageBtns[i].contentText = endlessStagePanel.transform.Find(string.Format("StageBtn{0}/ContentText", i + 1)).GetComponent<Text>();
            endlessStageBtns[i].stageBtn = endlessStagePanel.transform.Find(string.Format("StageBtn{0}", i + 1)).GetComponent<Button>();
            endlessStageBtns[i].leaderboardBtn = endlessStagePanel.transform.Find(string.Format("StageBtn{0}/LeaderboardBtn", i + 1)).GetComponent<Button>();
            int index = i;
            endlessStageBtns[i].stageBtn.onClick.AddListener(() => { OnEndlessStageBtn(index); });
            endlessStageBtns[i].leaderboardBtn.onClick.AddListener(() => { OnLeaderboardBtn(index); });
        }
    }

    private void InspectArrowBtn()
    {
        // With a single page both arrows are hidden; otherwise the left arrow is disabled on the
        // first page and the right arrow on the last.
        if(mapMax > 1)
        {
            mapArrowLeftBtn.interactable = selectMapValue > 0;
            mapArrowRightBtn.interactable = selectMapValue < mapMax - 1;
        }
        else
        {
            mapArrowLeftBtn.gameObject.SetActive(false);
            mapArrowRightBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 開啟遊戲面板
    /// </summary>
    public void OnPlayGameBtn()
    {
        selectModePanel.SetActive(true);
    }

    /// <summary>
    /// 關閉遊戲
    /// </summary>
    public void OnQuitBtn()
    {
        Application.Quit();
    }

    /// <summary>
    /// 開啟劇情模式
    /// </summary>
    public void OnStoryBtn()
    {
        GameData.instance.gameMode = GameMode.Story;
        playGamePanel.SetActive(true);
        storyPanel.SetActive(true);
        endlessPanel.SetActive(false);
        selectModePanel.SetActive(false);
    }

    /// <summary>
    /// 開啟無限模式
    /// </summary>
    public void OnEndlessBtn()
    {
        GameData.instance.gameMode = GameMode.Endless;
        playGamePanel.SetActive(true);
        storyPanel.SetActive(false);
        endlessPanel.SetActive(true);
        selectModePanel.SetActive(false);
    }

    /// <summary>
    /// 關閉滾輪畫面
    /// </summary>
    public void OnMenuBtn()
    {
        selectModePanel.SetActive(false);
    }

    /// <summary>
    /// 關卡選單選擇
    /// </summary>
    /// <param name="isRight"></param>
    public void OnArrowBtn(bool isRight)
    {
        // The setter clamps first, then the arrows and the visible page are refreshed.
        selectMapValue += isRight ? 1 : -1;
        InspectArrowBtn();
        UpdateStoryStageText();
    }

    /// <summary>
    /// 關卡選擇
    /// </summary>
    /// <param name="index"></param>
    public void OnStoryStageBtn(int index)
    {
        // Page 2, button 3 selects stage index 23.
        GameData.instance.selectStageIndex = selectMapValue * 10 + index;
        SceneManager.LoadScene("Battle");
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    /// <param name="index"></param>
    public void OnLeaderboardBtn(int index)
    {
        // Only indices that GetLeaderboardKey maps open a leaderboard; any other index does
        // nothing.
        if (index < GameData.singleEndlessStageMax)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(gameData.GetLeaderboardKey(index));
        }
    }

    public void OnStoryLeaderboardBtn()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_STAGE_LEADERBOARD_ID");
    }

    public void OnEndlessStageBtn(int index)
    {
        // Endless stages are not paged, so the button index is the stage index.
        GameData.instance.selectStageIndex = index;
        SceneManager.LoadScene("Battle");
    }

    /// <summary>
    /// 打開選擇模式
    /// </summary>
    public void OnSelectMode()
    {
        playGamePanel.SetActive(false);
        selectModePanel.SetActive(true);
    }

    /// <summary>
    /// 打開成就
    /// </summary>
    public void OnAchievementBtn()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
    }
}
