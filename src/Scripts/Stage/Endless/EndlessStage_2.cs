/*
 * An endless running stage: the base GameStart starts the scrolling, then the score goes up by one
 * every half second until Victory reports it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessStage_2 : StageRunningBase {
    public Text scoreText;
    public override void GameStart()
    {
        // The base call must run, because it starts the walk and places the first obstacle.
        base.GameStart();
        InvokeRepeating("AddScore", 0.5f, 0.5f);
    }

    public override void Victory()
    {
        CancelInvoke();
        GameController.instance.StageVictory(score);
    }

    private void AddScore()
    {
        score++;
        scoreText.text = string.Format("Score: {0}", score);
    }
}
