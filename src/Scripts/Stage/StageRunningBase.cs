using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A side-scrolling runner stage. The protagonist walks in place facing right while moveObjectTrans
/// and the active obstacles scroll left. The scroll speed is multiplied by addSpeedValue every
/// addSpeedTime seconds. Each time the floor has scrolled one map width, it snaps back and the next
/// pooled obstacle is placed at the right edge. A hold-to-slow button lets the protagonist drift
/// left; when released, it returns to the stage's protagonistPos x.
/// </summary>
public class StageRunningBase : StageBase {
    public Transform moveObjectTrans;
    public GameObject[] obstaclePrefab;
    public bool isObatacleLoop;

    /// <summary>
    /// 趴在地上加速的時間
    /// </summary>
    public float addSpeedTime;
    /// <summary>
    /// 趴在地上加速的數值
    /// </summary>
    public float addSpeedValue;

    private ProtagonistCtrl protagonistCtrl;

    private bool isSlow;
    private float speedDeltaTime;
    /// <summary>
    /// Negative speeds are clamped to 0.
    /// </summary>
    private float walkSpeed
    {
        get { return _walkSpeed; }
        set
        {
            _walkSpeed = value;
            if (_walkSpeed < 0) _walkSpeed = 0;
        }
    }
    private const float speedBasic = 1;
    private const float runningMapWidth = 20.48f;
    private bool isWalk;
    private int obstacleIndex;
    private ArrayList obstacleAL = new ArrayList();
    private int closeObstacleIndex;
    private bool isCloseObstacle;
    private float _walkSpeed;
    protected override void Start()
    {
        base.Start();
        /// 預設行走速度
        walkSpeed = speedBasic;

        /// 設置角色位置
        GameController.instance.SetRemote(false, true);
        // A walk speed of 0 keeps the protagonist's own movement from moving it, so the scrolling
        // world does the motion. Fixing the direction also removes keyboard control.
        GameController.instance.protagonistCtrl.SetWalkSpeed(0);
        GameController.instance.protagonistCtrl.SetFixedDirection(true);

        protagonistCtrl = GameController.instance.protagonistCtrl;

        /// 產生障礙物
        CreateObstacle();

        SetSlowBtn();

        // Only organisms that exist when Start runs get this flag.
        foreach (OrganismBase obj in OrganismBase.OrganismArray)
        {
            obj.isNoFollowFloor = true;
        }
    }

    // Update is called once per frame
    void Update ()
    {
		if(isWalk)
        {
            // Every addSpeedTime seconds of walking, the speed is multiplied. With a value of 1.1
            // it goes 1, then 1.1, then 1.21. Time past the threshold is dropped when the timer
            // resets.
            speedDeltaTime += Time.deltaTime;
            if (speedDeltaTime >= addSpeedTime)
            {
                speedDeltaTime = 0;
                walkSpeed *= addSpeedValue;
            }

            /// 地板移動
            Vector3 offsetPos = Vector3.left * Time.deltaTime * walkSpeed * 2.5f;
            moveObjectTrans.Translate(offsetPos);

            /// 檢查地板是否超過邊界
            if (moveObjectTrans.transform.position.x <= -runningMapWidth)
            {
                Vector3 pos = moveObjectTrans.transform.position;
                moveObjectTrans.transform.position = new Vector3(0, pos.y, pos.z);
                SetObstacle();
            }

            // Active obstacles move by the same offset as the floor, so they keep their place on
            // it.
            foreach (GameObject obj in obstacleAL)
            {
                if (obj.activeInHierarchy)
                {
                    obj.transform.Translate(offsetPos);
                }
            }

            // Animation speed follows walk speed, so the walk cycle speeds up along with the
            // scrolling.
            GameController.instance.protagonistCtrl.SetAnimSpeed(walkSpeed);

            // Holding slow drifts the protagonist left at 1 unit per second. Otherwise it moves
            // back toward protagonistPos.x at the same rate, keeping its current y.
            if (isSlow)
                protagonistCtrl.transform.Translate(Vector3.left * Time.deltaTime);
            else
            {
                /// 返回原位
                Vector3 pos = protagonistCtrl.transform.position;
                if (pos.x != protagonistPos.x)
                    protagonistCtrl.transform.position = Vector3.MoveTowards(protagonistCtrl.transform.position,
                        new Vector3(protagonistPos.x, pos.y), Time.deltaTime);
            }
        }
    }

    public override void GameStart()
    {
        Debug.Log("GameStart");
        base.GameStart();
        // Calls Right on the protagonist, which sets its walk state so the walk animation plays
        // even though its own speed is 0.
        SetWalk(true);

        /// 設置障礙物
        SetObstacle();
    }

    /// <summary>
    /// 走路狀態
    /// </summary>
    private void SetWalk(bool value)
    {
        isWalk = value;
        if (isWalk)
        {
            GameController.instance.protagonistCtrl.Right();
        }
        else
        {
            GameController.instance.protagonistCtrl.RightStop();
        }
    }

    /// <summary>
    /// 產生障礙物
    /// </summary>
    private void CreateObstacle()
    {
        for (int i = 0; i < obstaclePrefab.Length; i++)
        {
            // Each obstacle is created once, inactive and parked at the right edge, and is reused
            // later.
            GameObject go = Instantiate(obstaclePrefab[i], new Vector3(runningMapWidth, 0, 0), Quaternion.identity);
            go.SetActive(false);
            obstacleAL.Add(go);
        }
    }

    private void SetObstacle()
    {
        // Places the next obstacle at the right edge. With more than 3 obstacles, the first two
        // placements only set isCloseObstacle, and each later placement hides the oldest one. For
        // example: place 0, place 1, then placing 2 hides 0 and placing 3 hides 1. With 3 or fewer
        // obstacles, none are hidden.
        if(obstacleIndex < obstacleAL.Count)
        {
            GameObject go = (GameObject)obstacleAL[obstacleIndex];
            go.SetActive(true);
            go.transform.position = new Vector3(runningMapWidth, 0, 0);
            obstacleIndex++;

            if (obstacleAL.Count > 3)
            {
                if(isCloseObstacle == false)
                {
                    if (obstacleIndex == 2) isCloseObstacle = true;
                }
                else
                {
                    ((GameObject)obstacleAL[closeObstacleIndex]).SetActive(false);
                    closeObstacleIndex++;
                    if (closeObstacleIndex == obstacleAL.Count) closeObstacleIndex = 0;
                }
            }

            // Without looping, placement stops once every obstacle has been used.
            if (isObatacleLoop && obstacleIndex == obstacleAL.Count) obstacleIndex = 0;
        }
    }

    private void SetSlowBtn()
    {
        // The slow button is optional. Without it there is no slow control.
        Transform slowBtnTrans = transform.Find("Canvas/SlowBtn");
        if (slowBtnTrans)
        {
            // Press and release events together make slowing last only while the button is held.
            EventTrigger eTrigger = slowBtnTrans.gameObject.AddComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerDown;
            entry.callback.AddListener((eventData) => { OnSlowDownBtn(); });
            eTrigger.triggers.Add(entry);

            EventTrigger.Entry entry2 = new EventTrigger.Entry();
            entry2.eventID = EventTriggerType.PointerUp;
            entry2.callback.AddListener((eventData) => { OnSlowUpBtn(); });
            eTrigger.triggers.Add(entry2);
        }
    }

    public void OnSlowDownBtn()
    {
        isSlow = true;
    }

    public void OnSlowUpBtn()
    {
        isSlow = false;
    }
}
