/*
 * Controls the player character. Awake loads character entry 0 and its organism setup. Start
 * builds a per-frame delegate chain that checks world bounds, keeps the rigidbody awake and
 * follows the floor, and on Windows adds keyboard input. Update runs that chain, then moves the
 * character and picks its animation. Every movement command goes through RemoteController, which
 * ignores input while isRemote is false. Damage sets the HP bar at once, and a coroutine then lets
 * a second, trailing bar catch up. Victory and Death both turn input off and report the result to
 * GameController.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System;
public class ProtagonistCtrl : OrganismBase
{
    public Animator anim;
    public Image virtualHpImage;
    public Image hpImage;
    private ProtagonistData mProtagonistData;
    private ProtagonistEnum mStatus;

    public bool isRemote;
    private bool isWalkLeft;
    private bool isWalkRight;
    /// <summary>
    /// Only the y component is used as the cap.
    /// </summary>
    private Vector2 VelocityMax = new Vector2(0, 300);
    private const float JumpPower = 470;
    private const float WalkSpeedBasis = 4;
    /// <summary>
    /// The character dies once it is more than 100 units from the origin on either axis.
    /// </summary>
    private const float AccidentPosDistance = 100;

    private float mWalkSpeed;

    private Action updateAction;
    private Coroutine hpInjuredCoroutine;

    protected override void Awake()
    {
        base.Awake();
        ProtagonistDatabase database = ProtagonistController.instance.GetData(0);
        mProtagonistData = database.protagonistData;
        SetOrganism(database.organismData);
    }
    void Start()
    {
        // Faces right only when the y rotation is about 0. Any other angle, such as 180, counts as
        // facing left.
        isRightDirection = Mathf.Approximately(transform.localRotation.eulerAngles.y, 0);
        mWalkSpeed = WalkSpeedBasis;

        // The bounds check runs before the other per-frame steps. Calling WakeUp every frame keeps
        // the rigidbody from going to sleep.
        updateAction += InspectAccident;
        updateAction += rbody2D.WakeUp;
        updateAction += FloorPosMove;

        // Keyboard control is added only for the Windows editor and players. Other platforms have
        // to call RemoteController, for example from UI buttons.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            updateAction += Remote;
        }
    }

    // Update is called once per frame
    void Update()
    {
        updateAction();

        if(isWalk)
        {
            // While walking, the animation shows Jump whenever the character is not standing still
            // on a floor.
            SetStatus(IsCanJump() ? ProtagonistEnum.Walk : ProtagonistEnum.Jump);
            // Moves along the local x axis at mWalkSpeed units per second, so a walk speed of 0
            // leaves the character in place.
            transform.Translate(new Vector3(mWalkSpeed * Time.deltaTime, 0, 0));
        }
        else
        {
            SetStatus(ProtagonistEnum.Idle);
        }
    }

    private void InspectAccident()
    {
        /// 遊戲世界外 則死亡
        if (transform.position.x > AccidentPosDistance || transform.position.x < -AccidentPosDistance || transform.position.y > AccidentPosDistance || transform.position.y < -AccidentPosDistance)
        {
            Death();
        }

        if(rbody2D.velocity.y > VelocityMax.y)
        {
            // Replaces the whole velocity, so the horizontal speed also drops to 0 whenever the
            // upward speed passes 300.
            rbody2D.velocity = VelocityMax;
        }
    }

    private void Remote()
    {
        // Key presses start movement and key releases send the matching stop command.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            RemoteController(RemoteKeyCode.Jump);
        }
        if(Input.GetKeyDown(KeyCode.A))
        {
            RemoteController(RemoteKeyCode.Left);
        }
        if(Input.GetKeyUp(KeyCode.A))
        {
            RemoteController(RemoteKeyCode.LeftStop);
        }
        if(Input.GetKeyDown(KeyCode.D))
        {
            RemoteController(RemoteKeyCode.Right);
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            RemoteController(RemoteKeyCode.RightStop);
        }
    }

    public void SetSimulated(bool value)
    {
        rbody2D.simulated = value;
    }

    public void SetWalkSpeed(float speed)
    {
        mWalkSpeed = speed;
    }

    public void SetAnimSpeed(float speed)
    {
        anim.speed = speed;
    }

    public void SetFixedDirection(bool isRight)
    {
        isRightDirection = isRight;
        // A fixed direction also removes keyboard control. Removing a handler that was never added
        // does nothing.
        updateAction -= Remote;
    }

    /// <summary>
    /// 移動API
    /// </summary>
    public void RemoteController(RemoteKeyCode keyCode)
    {
        // Victory and Death clear isRemote, so any command after either one is ignored.
        if(isRemote)
        {
            switch (keyCode) {
                case RemoteKeyCode.Jump:
                    Jump();
                    break;
                case RemoteKeyCode.Left:
                    Left();
                    break;
                case RemoteKeyCode.LeftStop:
                    LeftStop();
                    break;
                case RemoteKeyCode.Right:
                    Right();
                    break;
                case RemoteKeyCode.RightStop:
                    RightStop();
                    break;
                case RemoteKeyCode.StopWalk:
                    StopWalk();
                    break;
            }
        }
    }
    
    public override void Injured(int atk)
    {
        base.Injured(atk);
        /// 實驗血條
        hpImage.fillAmount = 1.0f / hpMax * hp;

        // Stops any earlier trailing animation, so only one coroutine drives the virtual bar.
        if (hpInjuredCoroutine != null) StopCoroutine(hpInjuredCoroutine);
        if (isDeath == false)
        {
            hpInjuredCoroutine = StartCoroutine(IE_InjuredHp());
        }
        else
        {
            // On death the trailing bar empties at once instead of animating.
            virtualHpImage.fillAmount = 0;
        }
    }

    IEnumerator IE_InjuredHp()
    {
        // The target is captured once. Later damage restarts the coroutine with a new target.
        float val = hpImage.fillAmount;

        /// 第一階段 較快速往目的地走
        while (virtualHpImage.fillAmount - val > 0.1)
        {
            virtualHpImage.fillAmount = Mathf.Lerp(virtualHpImage.fillAmount, val, 0.02f);
            yield return null;
        }

        /// 第二階段 較慢速往目的地走
        while (virtualHpImage.fillAmount != val)
        {
            virtualHpImage.fillAmount = Mathf.MoveTowards(virtualHpImage.fillAmount, val, Time.deltaTime * 0.1f);
            yield return null;
        }
    }

    public override void FireBullet(Vector3 pos)
    {
        if (isDeath == false)
        {
            // The bullet kind's numeric value selects the pool, and the spawn point is pushed
            // forward along transform.right by the bullet's fireDis.
            GameObject go = BulletController.instance.bulletRecycle.Use((int)bullet, pos + transform.right * bulletData.fireDis);
            BulletBase bb = go.GetComponent<BulletBase>();
            // The bullet's angle is 0 when facing right and 180 when facing left.
            bb.Fire(this, isRightDirection ? 0 : 180, BulletAtk());
        }
    }

    /// <summary>
    /// 監控走路
    /// </summary>
    private void InspectWalk()
    {
        if (isWalk)
        {
            SetStatus(ProtagonistEnum.Walk);
        }
    }

    /// <summary>
    /// 是否主角可以跳躍
    /// </summary>
    public bool IsCanJump()
    {
        /// 如果在地板上 且速度極歸零 則可以跳
        return Mathf.Abs(rbody2D.velocity.y) < 1.0f && mFloorTrans;
    }

    /// <summary>
    /// 設置主角狀態
    /// </summary>
    public void SetStatus(ProtagonistEnum status)
    {
        // The animator is told only when the state changes. The state name passed to Play is the
        // enum name, so animator states must be named the same.
        if (mStatus != status)
        {
            mStatus = status;
            anim.Play(mStatus.ToString());
        }
    }

    public void Jump()
    {
        if (IsCanJump())
        {
            AudioManager.instance.Play(eBattleAudioStatus.Battle, (int)eBattleAudioBattle.SkillsFly, Vector3.zero);

            // Adds a 470-unit upward force. The jump sound plays only when the jump actually
            // happens.
            rbody2D.AddForce(Vector2.up * JumpPower);
        }
    }

    public void Left()
    {
        // The last direction pressed wins, and pressing it clears the other direction's flag.
        isWalkLeft = true;
        isWalkRight = false;
        Walk(false);
    }

    public void LeftStop()
    {
        isWalkLeft = false;
        // Walking stops only when neither direction is held. For example: press A, press D (walks
        // right), release A (still walks right), release D (stops).
        if (isWalkRight == false) StopWalk();
    }

    public void Right()
    {
        isWalkLeft = false;
        isWalkRight = true;
        Walk(true);
    }

    public void RightStop()
    {
        isWalkRight = false;
        if (isWalkLeft == false) StopWalk();
    }

    private void Walk(bool isRight)
    {
        isWalk = true;
        isRightDirection = isRight;
    }

    public void StopWalk()
    {
        isWalk = false;
    }

    /// <summary>
    /// Firing is handed to GameController.
    /// </summary>
    public void Fire()
    {
        GameController.instance.Fire();
    }

    public void Victory()
    {
        SetStatus(ProtagonistEnum.Idle);
        isRemote = false;
        StopWalk();
        GameController.instance.SetGameStatus(GameStatus.Victory);
    }

    public override void Death()
    {
        // Runs the base death handling before stopping input and reporting the defeat.
        base.Death();
        isRemote = false;
        StopWalk();
        GameController.instance.SetGameStatus(GameStatus.Defeated);
    }

    protected override void OnTriggerEnter2D(Collider2D coll)
    {
        // A dead character ignores all triggers. Touching a "Death" or "Spiked" tag kills it, and
        // touching a "VictoryDoor" tag wins the stage.
        if(isDeath == false)
        {
            base.OnTriggerEnter2D(coll);
            switch (coll.tag)
            {
                case "VictoryDoor":
                    Victory();
                    break;
                case "Death":
                    Death();
                    break;
                case "Spiked":
                    Death();
                    break;
            }
        }
    }
}
