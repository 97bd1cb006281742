// Stand-in for the Google Play Games plug-in (a sign-in service): sign-in succeeds with this machine's user name;
// saved games are files in the folder named by MELDAVIK_SAVES (default: a folder under the temp dir), and a save
// opens with an error when that folder can't be made, as the service does when it can't be reached;
// scores and achievements are kept in memory, and the leaderboard and achievement screens print them.
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private class LocalUser : ILocalUser
        {
            public string userName { get; private set; } = "";
            public bool authenticated { get; private set; }

            /// <summary>
            /// In this stub, sign-in always succeeds at once. The real Play Games sign-in can fail
            /// or be cancelled, and reports through the callback later.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                userName = Environment.UserName;
                callback(true);
            }
        }

        private static PlayGamesPlatform mInstance;
        private readonly LocalUser mUser = new LocalUser();
        private readonly SortedDictionary<string, long> mScores = new SortedDictionary<string, long>();
        private readonly SortedDictionary<string, double> mAchievements = new SortedDictionary<string, double>();

        public static PlayGamesPlatform Instance { get { return mInstance ?? (mInstance = new PlayGamesPlatform()); } }

        public ILocalUser localUser { get { return mUser; } }
        public ISavedGameClient SavedGame { get; private set; }

        private PlayGamesPlatform()
        {
            SavedGame = new FileSavedGameClient(this);
        }

        internal static void Reset()
        {
            mInstance = null;
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public string GetUserDisplayName()
        {
            return mUser.userName;
        }

        /// Keeps the best score of each leaderboard.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (mUser.authenticated && (!mScores.ContainsKey(board) || mScores[board] < score))
            {
                mScores[board] = score;
            }
            callback(mUser.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (mUser.authenticated)
            {
                mAchievements[achievementID] = progress;
            }
            callback(mUser.authenticated);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log(mScores.ContainsKey(leaderboardId)
                ? string.Format("Leaderboard {0}: best {1}", leaderboardId, mScores[leaderboardId])
                : string.Format("Leaderboard {0}: no score yet", leaderboardId));
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + (mAchievements.Count == 0 ? "none yet" : ""));
            foreach (KeyValuePair<string, double> achievement in mAchievements)
            {
                Debug.Log(string.Format("  {0}: {1}%", achievement.Key, achievement.Value));
            }
        }

        /// Saved games as files, one a name; a new save reads as empty bytes.
        private class FileSavedGameClient : ISavedGameClient
        {
            private class Metadata : ISavedGameMetadata
            {
                public string Filename;
                public string Description { get { return Filename; } }
            }

            private readonly PlayGamesPlatform mPlatform;

            public FileSavedGameClient(PlayGamesPlatform platform)
            {
                mPlatform = platform;
            }

            private static string Folder
            {
                get
                {
                    string folder = Environment.GetEnvironmentVariable("MELDAVIK_SAVES");
                    return Directory.CreateDirectory(string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "meldavik-saves") : folder).FullName;
                }
            }

            private static string PathOf(ISavedGameMetadata game)
            {
                return Path.Combine(Folder, ((Metadata)game).Filename);
            }

            /// <summary>
            /// The data source and conflict strategy are ignored in this stub, so there is never a
            /// conflict to resolve.
            /// </summary>
            public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
                Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                string folder = null;
                try
                {
                    folder = Folder;
                }
                catch (IOException)
                {
                }
                if (!mPlatform.mUser.authenticated)
                {
                    callback(SavedGameRequestStatus.AuthenticationError, null);
                }
                else if (folder == null)
                {
                    callback(SavedGameRequestStatus.InternalError, null);
                }
                else
                {
                    callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename });
                }
            }

            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
            {
                string path = PathOf(metadata);
                completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
            }

            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
                Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                // The metadata update is ignored here, whereas the real client applies its
                // description and played time to the save.
                File.WriteAllBytes(PathOf(metadata), updatedBinaryData);
                callback(SavedGameRequestStatus.Success, metadata);
            }

            /// Prints the saves and picks the first one, or a new save when there is none.
            public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
                Action<SelectUIStatus, ISavedGameMetadata> callback)
            {
                // maxDisplayedSavedGames and showDeleteSaveUI are ignored, and no screen waits for
                // the player's choice, unlike the real select dialog.
                string[] saves = Directory.GetFiles(Folder);
                Debug.Log(uiTitle + ": " + string.Join(", ", Array.ConvertAll(saves, Path.GetFileName)));
                if (saves.Length == 0 && !showCreateSaveUI)
                {
                    callback(SelectUIStatus.UserClosedUI, null);
                    return;
                }
                callback(SelectUIStatus.SavedGameSelected, new Metadata { Filename = saves.Length > 0 ? Path.GetFileName(saves[0]) : "new_save" });
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime
    }

    public enum SavedGameRequestStatus
    {
        Success = 1,
        InternalError = -2,
        AuthenticationError = -3
    }

    public enum SelectUIStatus
    {
        SavedGameSelected = 1,
        UserClosedUI = 2
    }

    public interface ISavedGameMetadata
    {
        string Description { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback);
    }
}
