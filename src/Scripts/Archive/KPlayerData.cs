/*
 * Builds a player record from a LitJson object. Scalar fields are read directly, and int.Parse
 * throws on non-numeric text. The three progress lists arrive as brace-wrapped, comma-separated
 * lists. Assigning each string property parses it into the matching int array, so the arrays are
 * filled only through those setters. Show writes every field and every array entry to the Unity
 * log.
 */
using System;
using LitJson;
using UnityEngine;

public class KPlayerData
{
    public string NickName;         //暱稱
    public int AccountLevel;        //等級
    public int UID;                 //帳號編號
    public string GoogleID;         //Google帳號
    public int[] StoryProgress;     //劇情模式進度
    public string _StoryProgressStr;
    /// <summary>
    /// Strips braces from both ends, splits on commas and parses each part with TryParse, which
    /// stores 0 for a part that is not a number: "{3,x,2}" gives [3,0,2], and "{}" gives the single
    /// entry [0] because splitting an empty string yields one empty part.
    /// </summary>
    public string StoryProgressStr
    {
        get
        {
            return _StoryProgressStr;
        }
        set
        {
            // An empty value clears the array but leaves the stored string as it was, which is
            // null if it was never set.
            if (value == string.Empty)
            {
                StoryProgress = new int[0];
            }
            else
            {
                // Trim removes only leading and trailing braces; inner braces stay in their parts,
                // and TryParse then yields 0 for those parts.
                _StoryProgressStr = value.Trim(new char[] { '{', '}' });
                string[] datas = _StoryProgressStr.Split(new char[] { ',' });
                StoryProgress = new int[datas.Length];
                for (int i = 0; i < StoryProgress.Length; i++)
                {
                    int.TryParse(datas[i], out StoryProgress[i]);
                }
            }
        }
    }
    public int[] StoryDefCount;     //劇情模式輸出總數
    public string _StoryDefCountStr;
    /// <summary>
    /// Parses the same way as StoryProgressStr, but fills StoryDefCount.
    /// </summary>
    public string StoryDefCountStr
    {
        get
        {
            return _StoryDefCountStr;
        }
        set
        {
            if (value == string.Empty)
            {
                StoryDefCount = new int[0];
            }
            else
            {
                _StoryDefCountStr = value.Trim(new char[] { '{', '}' });
                string[] datas = _StoryDefCountStr.Split(new char[] { ',' });
                StoryDefCount = new int[datas.Length];
                for (int i = 0; i < StoryDefCount.Length; i++)
                {
                    int.TryParse(datas[i], out StoryDefCount[i]);
                }
            }
        }
    }
    public int[] EndlessProgress;   //無限模式進度
    public string _EndlessProgressStr;
    /// <summary>
    /// Parses the same way as StoryProgressStr, but fills EndlessProgress.
    /// </summary>
    public string EndlessProgressStr
    {
        get
        {
            return _EndlessProgressStr;
        }
        set
        {
            if (value == string.Empty)
            {
                EndlessProgress = new int[0];
            }
            else
            {
                _EndlessProgressStr = value.Trim(new char[] { '{', '}' });
                string[] datas = _EndlessProgressStr.Split(new char[] { ',' });
                EndlessProgress = new int[datas.Length];
                for (int i = 0; i < EndlessProgress.Length; i++)
                {
                    int.TryParse(datas[i], out EndlessProgress[i]);
                }
            }
        }
    }
    public int Lock;                //鎖定
    public int LoginCount;          //登入次數
    public string LoginTime;        //登入時間
    public string LoginKey;         //登入鍵

    public KPlayerData(JsonData jsonData)
    {
        NickName = jsonData["NickName"].ToString().Trim();
        AccountLevel = int.Parse(jsonData["AccountLevel"].ToString());
        UID = int.Parse(jsonData["UID"].ToString());
        GoogleID = jsonData["GoogleID"].ToString().Trim();
        // A null node becomes an empty string, which the setter turns into an empty array.
        StoryProgressStr = jsonData["StoryProgress"] != null ? jsonData["StoryProgress"].ToString().Trim() : string.Empty;
        StoryDefCountStr = jsonData["StoryDefCount"] != null ? jsonData["StoryDefCount"].ToString().Trim() : string.Empty;
        EndlessProgressStr = jsonData["EndlessProgress"] != null ? jsonData["EndlessProgress"].ToString().Trim() : string.Empty;
        Lock = int.Parse(jsonData["Lock"].ToString());
        LoginCount = int.Parse(jsonData["LoginCount"].ToString());
        LoginTime = jsonData["LoginTime"].ToString().Trim();
        LoginKey = jsonData["LoginKey"].ToString().Trim();
    }

    public void Show()
    {
        Debug.Log("NickName:" + NickName);
        Debug.Log("AccountLevel:" + AccountLevel);
        Debug.Log("UID:" + UID);
        Debug.Log("GoogleID:" + GoogleID);
        // Show relies on all three arrays being set, and the constructor assigns each of them in
        // both setter branches.
        for (int i = 0; i < StoryProgress.Length; i++)
        {
            Debug.Log("StoryProgress:" + StoryProgress[i]);
        }
        for (int i = 0; i < StoryDefCount.Length; i++)
        {
            Debug.Log("StoryDefCount:" + StoryDefCount[i]);
        }
        for (int i = 0; i < EndlessProgress.Length; i++)
        {
            Debug.Log("EndlessProgress:" + EndlessProgress[i]);
        }
        Debug.Log("Lock:" + Lock);
        Debug.Log("LoginCount:" + LoginCount);
        Debug.Log("LoginTime:" + LoginTime);
        Debug.Log("LoginKey:" + LoginKey);
    }
}
