/*
 * An endless falling-obstacle stage scored by survival time: from GameStart the score goes up by
 * one every half second, and Victory reports the final score.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessStage_1 : StageDropBase {
    public Text scoreText;

    public override void GameStart()
    {
        InvokeRepeating("AddScore", 0.5f, 0.5f);
    }

    public override void Victory()
    {
        // With no arguments, CancelInvoke also stops the spike and box spawning that the base
        // Start scheduled on this component.
        CancelInvoke();
        GameController.instance.StageVictory(score);
    }

    void AddScore()
    {
        score++;
        scoreText.text = string.Format("Score: {0}", score);
    }
}
