/*
 * Reads game metadata from a LitJson object: the ID and version strings are trimmed, and the three
 * counts use int.Parse, which throws on text that is not an integer.
 */
using System;
using LitJson;

public class KGameData
{
    public string gameID;
    public string version;
    public int versionCode;
    public int storyProgressMax;
    public int endlessProgressMax;

    public KGameData(JsonData jsonData)
    {
        gameID = jsonData["GameID"].ToString().Trim();
        version = jsonData["Version"].ToString().Trim();
        versionCode = int.Parse(jsonData["VersionCode"].ToString());
        storyProgressMax = int.Parse(jsonData["StoryProgressMax"].ToString());
        endlessProgressMax = int.Parse(jsonData["EndlessProgressMax"].ToString());
    }


}
