/*
 * Fills one leaderboard row's rank, nickname and score texts; SetNickNameIsMe colors the nickname
 * red for true and black otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessRankData : MonoBehaviour
{
    public Text rankNoText;
    public Text nickNameText;
    public Text scoreText;

    public void SetRankData(int rankNo, string nickName, int score)
    {
        rankNoText.text = rankNo.ToString();
        nickNameText.text = nickName;
        scoreText.text = score.ToString();
    }

    public void SetNickNameIsMe(bool value)
    {
        nickNameText.color = value ? Color.red : Color.black;
    }
}
