/*
 * The base class for stages. It registers itself as the current stage, sends the stage's bullet
 * kind and HP-bar setting to GameController, and keeps the score. Subclasses can turn on timed
 * spawning: SetSpiked drops batches of spikes that speed up over time, and SetBox drops boxes.
 * Update moves the spikes down and removes them below the map. Victory and Defeated disable the
 * stage and report the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageBase : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so if several stages are loaded, the last one to wake is the one referenced.
    /// </summary>
    public static StageBase instance;
    public eBullet bullet = eBullet.None;
    /// <summary>
    /// The default spawn point. The running stage also uses its x as the position the protagonist
    /// returns to.
    /// </summary>
    public Vector2 protagonistPos = new Vector2(-8, -2.815f);
    public float mapWidth;
    public float mapHeight;
    public bool isShowProtagontHp;

    /// <summary>
    /// 方塊
    /// </summary>
    private GameObject boxGO;
    /// <summary>
    /// 尖刺
    /// </summary>
    private bool isSpiked;

    private GameObject spikedGO;
    /// <summary>
    /// Holds only spikes. Boxes are not tracked here.
    /// </summary>
    private ArrayList spikedAL = new ArrayList();
    private float spikedSpeed;
    private float spikedSpeedCoefficient;
    private float spikedSpeedMax;
    private int spikedMax;

    protected int score;
    protected virtual void Awake()
    {
        instance = this;
    }

    protected virtual void Start()
    {
        GameController.instance.SetBullet(bullet);
        GameController.instance.SetProtagonistHp(isShowProtagontHp);
    }

    void Update ()
    {
        if(isSpiked)
        {
            // Loops over a copy, because removing from an ArrayList during a foreach on it throws.
            ArrayList alTemp = spikedAL.Clone() as ArrayList;
            foreach (GameObject go in alTemp)
            {
                // Spikes at or below y = -7 are destroyed. All others move down by spikedSpeed
                // units per second.
                if (go.transform.position.y <= -7)
                {
                    spikedAL.Remove(go);
                    Destroy(go);
                }
                else
                {
                    go.transform.Translate(new Vector3(0, -(spikedSpeed * Time.deltaTime), 0));
                }
            }
        }
    }

    void CreateSpiked()
    {
        // Each tick spawns a batch of spikedMax spikes.
        for (int i = 0; i < spikedMax; i++)
        {
            spikedAL.Add(Creator(spikedGO));
        }
    }

    void AddSpikedSpeed()
    {
        // Speed grows by a factor each tick and is capped. For example, speed 2, factor 1.2 and
        // cap 3 give 2.4, then 2.88, then 3.456, which is clamped to 3.
        spikedSpeed *= spikedSpeedCoefficient;
        if(spikedSpeed > spikedSpeedMax)
        {
            spikedSpeed = spikedSpeedMax;
        }
    }

    void CreateBox()
    {
        // Boxes are not added to any list, so Update neither moves nor destroys them.
        Creator(boxGO);
    }

    GameObject Creator(GameObject go)
    {
        GameObject temp = Instantiate(go);
        temp.transform.position = GetPos();
        return temp;
    }

    Vector3 GetPos()
    {
        // Uses the float overload. Spawn x is anywhere from 10 units left of 0 to 10 units past
        // mapWidth, and y is 7 units above mapHeight.
        return new Vector3(Random.Range(-10, mapWidth + 10), mapHeight + 7, 0);
    }

    protected void SetSpiked(float speed, int max, float time, float addTime, float addSpeedC, float speedMax)
    {
        isSpiked = true;
        spikedGO = Resources.Load<GameObject>("Battle/Prefab/Obstacle/Spiked");
        spikedSpeed = speed;
        spikedSpeedCoefficient = addSpeedC;
        spikedMax = max;
        spikedSpeedMax = speedMax;
        // Both repeats are found by method name. Each first fires after its delay and then repeats
        // at the same interval.
        InvokeRepeating("CreateSpiked", time, time);
        InvokeRepeating("AddSpikedSpeed", addTime, addTime);
    }

    protected void SetBox(float time)
    {
        boxGO = Resources.Load<GameObject>("Battle/Prefab/Obstacle/Box");
        InvokeRepeating("CreateBox", time, time);
    }

    public virtual void GameStart()
    {

    }

    public int GetScore()
    {
        return score;
    }

    void GameOver()
    {
        // Disabling the component stops Update, so spikes already on screen stop moving.
        enabled = false;
    }

    public virtual void Victory()
    {
        GameOver();
        // The base victory reports a score of 0. Scored stages override this.
        GameController.instance.StageVictory(0);
    }

    public virtual void Defeated()
    {
        GameOver();
        GameController.instance.StageDefeated();
    }
}
