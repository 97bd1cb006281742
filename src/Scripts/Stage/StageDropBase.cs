/*
 * A falling-obstacle stage: on Start it turns on spike and box spawning from the values set on
 * this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageDropBase : StageBase {
    public float dropSpeed;
    public int dropMax;
    public float dropTime;
    public float addSpeedTime;
    public float addSpeedC;
    public float addSpeedMax;
    public float boxTime;

    protected override void Start()
    {
        base.Start();
        SetSpiked(dropSpeed, dropMax, dropTime, addSpeedTime, addSpeedC, addSpeedMax);
        SetBox(boxTime);
    }
}
