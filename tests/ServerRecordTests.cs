/*
 * Builds the server's records from JSON text through the JsonData replacement, then fills a
 * leaderboard row with one of them. The inputs mix types: numbers sent as strings, padded names,
 * an id given as a number in one row and a string in the next, and fields that are null or absent.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerRecordTests
{
    [Fact]
    public void RecordsAreReadFromTheServersJson()
    {
        Engine.Reset();
        // The padded " meldavik " comes back trimmed, and the string "30" is read as the number
        // 30.
        KGameData game = new KGameData(JsonMapper.ToObject(
            "{\"GameID\":\" meldavik \",\"Version\":\"2.0.1\",\"VersionCode\":14,\"StoryProgressMax\":\"30\",\"EndlessProgressMax\":2}"));
        Assert.Equal(("meldavik", "2.0.1", 14, 30, 2), (game.gameID, game.version, game.versionCode, game.storyProgressMax, game.endlessProgressMax));

        // "{1,0,1}" becomes an int array. JsonData's indexer returns null both for the null
        // StoryDefCount and for the absent EndlessProgress, and both end up as empty arrays.
        KPlayerData player = new KPlayerData(JsonMapper.ToObject(
            "{\"NickName\":\"Yu\",\"AccountLevel\":3,\"UID\":7,\"GoogleID\":\"g1\",\"StoryProgress\":\"{1,0,1}\",\"StoryDefCount\":null," +
            "\"Lock\":0,\"LoginCount\":5,\"LoginTime\":\"2026-12-10\",\"LoginKey\":\"k\"}"));
        Assert.Equal(new int[] { 1, 0, 1 }, player.StoryProgress);
        Assert.Empty(player.StoryDefCount);
        Assert.Empty(player.EndlessProgress);
        Assert.Equal(("Yu", 3, 7, 5), (player.NickName, player.AccountLevel, player.UID, player.LoginCount));

        KRankData rank = new KRankData(JsonMapper.ToObject(
            "[{\"RankNo\":1,\"NickName\":\"Yu \",\"EndlessProgress\":\"120\",\"UID\":7},{\"RankNo\":2,\"NickName\":\"Mel\",\"EndlessProgress\":80,\"UID\":\"9\"}]"));
        Assert.Equal(2, rank.rankData.Length);
        Assert.Equal((2, "Mel", 80, "9"), (rank.rankData[1].RankNo, rank.rankData[1].NickName, rank.rankData[1].Score, rank.rankData[1].UID));

        EndlessRankData row = new GameObject("Row").AddComponent<EndlessRankData>();
        row.rankNoText = row.gameObject.AddComponent<Text>();
        row.nickNameText = new GameObject("NickName").AddComponent<Text>();
        row.scoreText = new GameObject("Score").AddComponent<Text>();
        // The trailing space in "Yu " is gone in the row, and marking the row as the player's
        // turns the name red.
        row.SetRankData(rank.rankData[0].RankNo, rank.rankData[0].NickName, rank.rankData[0].Score);
        row.SetNickNameIsMe(true);
        Assert.Equal(("1", "Yu", "120"), (row.rankNoText.text, row.nickNameText.text, row.scoreText.text));
        Assert.Equal(Color.red, row.nickNameText.color);
    }
}
