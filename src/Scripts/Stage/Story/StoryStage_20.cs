/*
 * A timed story stage. After GameStart it counts victoryDoorTime down and updates the on-screen
 * time. At zero it shows the victory door, stops counting, and slides the time panel up and out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoryStage_20 : StageBase
{
    public RectTransform timePanelRT;
    public Text timeText;

    public float victoryDoorTime;
    public GameObject victoryDoor;
    private bool isTimer;

    protected override void Start()
    {
        base.Start();
        SetTimeText();
    }

    public override void GameStart()
    {
        base.GameStart();
        isTimer = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTimer)
        {
            victoryDoorTime -= Time.deltaTime;
            // The time is clamped to 0 so the display never shows a negative value.
            if(victoryDoorTime <= 0)
            {
                victoryDoorTime = 0;
                victoryDoor.SetActive(true);
                isTimer = false;

                StartCoroutine(IE_TimePanelUp());
            }
            SetTimeText();
        }
    }

    void SetTimeText()
    {
        // The "0" format rounds to a whole number, so 12.6 shows as "13".
        timeText.text = string.Format("Time: {0}", victoryDoorTime.ToString("0"));
    }

    IEnumerator IE_TimePanelUp()
    {
        // MoveTowards lands exactly on the target, so the loop ends once the panel reaches y 500.
        // It moves at 60 units per second.
        while (timePanelRT.anchoredPosition != new Vector2(0, 500))
        {
            timePanelRT.anchoredPosition = Vector2.MoveTowards(timePanelRT.anchoredPosition, new Vector2(0, 500), Time.deltaTime * 60);
            yield return null;
        }
    }
}
