/*
 * Saves and loads the game's progress data as one Google Play Games saved game named by
 * m_saveName. Both directions open the save with longest-playtime conflict resolution and share
 * the SavedGameOpened callback, which reads the m_saving flag set just before the open to choose
 * between writing and reading. A save serializes GameData's progress to UTF-8 JSON and commits it.
 * A load reads the bytes, decodes them and copies them into GameData. GPGController shows the busy
 * state and receives Close when an operation ends, plus LoginFinish on load paths.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Text;

public class GPG_CloudSaveSystem
{
    /// <summary>
    /// Created on the first access of Instance and reused afterwards.
    /// </summary>
    private static GPG_CloudSaveSystem _instance;
    /// <summary>
    /// Set by LoadFromCloud and SaveToCloud before opening; SavedGameOpened reads it to pick the
    /// write or read branch.
    /// </summary>
    private bool m_saving = false;
    private static string m_saveName = "game_save_name";

    public static GPG_CloudSaveSystem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GPG_CloudSaveSystem();
            }
            return _instance;
        }
    }

    private bool Authenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }

    /// <summary>
    /// Null data means nothing has been saved yet, so this logs and stops before decoding.
    /// </summary>
    private void ProcessCloudData(byte[] cloudData)
    {
        if (cloudData == null)
        {
            GPGController.instance.Log("No data saved to the cloud yet...");
            return;
        }

        GPGController.instance.Log("Decoding cloud data from bytes.");
        string progress = FromBytes(cloudData);
        GPGController.instance.Log("Merging with existing game progress.");
        MergeWith(progress);
    }


    /// <summary>
    /// Opens the save without checking authentication, which SaveToCloud does check.
    /// </summary>
    public void LoadFromCloud()
    {
        GPGController.instance.Log("Loading game progress from the cloud.");

        m_saving = false;

        //讀取中
        GPGController.instance.Loading();

        // ReadCacheOrNetwork allows a cached copy, and when versions conflict the one with the
        // longest playtime wins.
        PlayGamesPlatform.Activate().SavedGame.OpenWithAutomaticConflictResolution(m_saveName, DataSource.ReadCacheOrNetwork,
                                                                                   ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
    }

    public void SaveToCloud()
    {
        // Without a signed-in user it only logs, and neither the Saving state nor a Close call
        // happens.
        if (Authenticated)
        {
            GPGController.instance.Log("Saving progress to the cloud... filename: " + m_saveName);

            m_saving = true;

            //存檔中
            GPGController.instance.Saving();

            PlayGamesPlatform.Activate().SavedGame.OpenWithAutomaticConflictResolution(m_saveName, DataSource.ReadCacheOrNetwork,
                                                                                       ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
        }
        else
        {
            //未認證
            GPGController.instance.Log("Not authenticated!");
        }
    }

    private void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            if (m_saving)
            {
                GPGController.instance.Log("存檔成功");

                // The bytes are the JSON of GameData's progress at this moment, not at the time
                // SaveToCloud was called.
                byte[] data = ToBytes();

                // The metadata update is built without setting any field.
                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

                SavedGameMetadataUpdate updatedMetadata = builder.Build();

                PlayGamesPlatform.Activate().SavedGame.CommitUpdate(game, updatedMetadata, data, SavedGameWritten);
            }
            else
            {
                GPGController.instance.Log("讀取成功");

                PlayGamesPlatform.Activate().SavedGame.ReadBinaryData(game, SavedGameLoaded);
            }
        }
        else
        {
            // On failure the busy state is closed in either mode; only a load also calls
            // LoginFinish.
            GPGController.instance.Log("Error opening game: " + status);
            GPGController.instance.Close();
            if (!m_saving)
            {
                GPGController.instance.LoginFinish();
            }
        }
    }

    private void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            GPGController.instance.Log("SaveGameLoaded, success=" + status);
            ProcessCloudData(data);
        }
        else
        {
            GPGController.instance.Log("Error reading game: " + status);
            GPGController.instance.Close();
            GPGController.instance.LoginFinish();
        }
    }

    private void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            GPGController.instance.Log("Game " + game.Description + " written");
            GPGController.instance.Close();
        }
        else
        {
            //游戏保存失败
            GPGController.instance.Log("Error saving game: " + status);
            GPGController.instance.Close();
        }
    }

    /// <summary>
    /// Both branches end with Close and LoginFinish; a non-empty string is parsed as MeldavikData
    /// and copied element by element through SetMeldavikData.
    /// </summary>
    private void MergeWith(string other)
    {
        if (other != string.Empty)
        {
            GameData.instance.SetMeldavikData(JsonUtility.FromJson<MeldavikData>(other));
            GPGController.instance.Close();
            GPGController.instance.LoginFinish();
        }
        else
        {
            GPGController.instance.Log("Loaded save string doesn't have any content");
            GPGController.instance.Close();
            GPGController.instance.LoginFinish();
        }
    }

    private byte[] ToBytes()
    {
        // Pairs with FromBytes: the JSON text is encoded as UTF-8 here and decoded back with the
        // same encoding there.
        return Encoding.UTF8.GetBytes(JsonUtility.ToJson(GameData.instance.meldavikData));
    }

    private string FromBytes(byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }

    public void showUI()
    {
        ShowSaveSystemUI(Social.localUser, (status, game) =>
        {
        });
    }

    /// <summary>
    /// Opens the platform's save picker with up to three saves, a title taken from the user's name,
    /// and create and delete options. Only a selected save reaches the callback, and showUI passes
    /// a callback that does nothing.
    /// </summary>
    private void ShowSaveSystemUI(ILocalUser user, Action<SelectUIStatus, ISavedGameMetadata> callback)
    {
        uint maxNumberOfSavedGamesToShow = 3;
        bool showCreateSaveUI = true;
        bool showDeleteSaveOption = true;
        var client = PlayGamesPlatform.Instance.SavedGame;
        if (client != null)
        {
            client.ShowSelectSavedGameUI(user.userName + "'s saves", maxNumberOfSavedGamesToShow, showCreateSaveUI,
                showDeleteSaveOption, (status, saveGame) =>
                {
                    if (status != SelectUIStatus.SavedGameSelected)
                    {
                        return;
                    }
                    if (callback != null) callback(status, saveGame);
                });
        }
        else
        {
            GPGController.instance.Log("Save Game client is null...");
        }
    }
}
