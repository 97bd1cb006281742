/*
 * Runs sign-in for the login scene. On Start it activates Play Games and authenticates the local
 * user; only a successful sign-in asks the cloud save system to load, and a failed one is just
 * logged, leaving the game in this scene. Loading, Saving and Close show or hide the shared panel
 * with a label, and LoginFinish loads Main. Awake keeps the object across scene loads and
 * publishes it as instance, so the panel stays reachable after Main loads.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 登入場景控制：登入Google Play Games，讀取雲端存檔後進入主選單
/// </summary>
public class GPGController : MonoBehaviour
{
    public static GPGController instance;

    /// <summary>
    /// 讀取中與存檔中的面版
    /// </summary>
    public GameObject loadingPanel;
    public Text loadingText;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((success) =>
        {
            if (success)
            {
                Log("登入成功");
                GPG_CloudSaveSystem.Instance.LoadFromCloud();
            }
            else
            {
                Log("登入失敗");
            }
        });
    }

    public void Log(string value)
    {
        Debug.Log(value);
    }

    public void Loading()
    {
        ShowPanel("Loading");
    }

    public void Saving()
    {
        ShowPanel("Saving");
    }

    private void ShowPanel(string content)
    {
        loadingText.text = content;
        loadingPanel.SetActive(true);
    }

    public void Close()
    {
        loadingPanel.SetActive(false);
    }

    /// <summary>
    /// 登入完成，進入主選單
    /// </summary>
    public void LoginFinish()
    {
        SceneManager.LoadScene("Main");
    }
}
