/*
 * Turns a LitJson array into one rank entry per element, taking the score from the EndlessProgress
 * field and keeping UID as trimmed text; Show logs each entry on one line.
 */
using System;
using LitJson;
using UnityEngine;

public class KRankData
{
    public RankDataInit[] rankData;

	public KRankData(JsonData jsonData)
    {
        rankData = new RankDataInit[jsonData.Count];
        for(int i=0; i<rankData.Length; i++)
        {
            rankData[i].RankNo = int.Parse(jsonData[i]["RankNo"].ToString());
            rankData[i].NickName = jsonData[i]["NickName"].ToString().Trim();
            rankData[i].Score = int.Parse(jsonData[i]["EndlessProgress"].ToString());
            rankData[i].UID = jsonData[i]["UID"].ToString().Trim();
        }
    }

    public void Show()
    {
        for (int i = 0; i < rankData.Length; i++)
        {
            Debug.Log(string.Format("RankNo:{0} NickName:{1} Score:{2} UID:{3}", rankData[i].RankNo, rankData[i].NickName, rankData[i].Score, rankData[i].UID));
        }
    }
}
