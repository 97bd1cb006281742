/*
 * Base for every living object: it registers itself in two static lists while enabled, takes hp
 * and attack from OrganismData through SetOrganism (called by subclasses after base.Awake), fires
 * pooled bullets, flashes on damage, and hides itself on death. Subclasses call FloorPosMove each
 * frame; together with the trigger handlers, this carries the object along with the floor or box
 * it stands on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 活的物件
/// </summary>
public class OrganismBase : MonoBehaviour, IOrganism {
    /// <summary>
    /// Kept in step with GameController.organismAL by OnEnable and OnDisable.
    /// </summary>
    public static ArrayList OrganismArray = new ArrayList();

    /// <summary>
    /// 武器資料
    /// </summary>
    public BulletDatabse bulletData { get; protected set; }
    /// <summary>
    /// 預設發射的子彈
    /// </summary>
    public eBullet bullet;
    /// <summary>
    /// 生物體資料
    /// </summary>
    public OrganismData organismData { get; private set; }
    /// <summary>
    /// 是否已死亡
    /// </summary>
    public bool isDeath { get; private set; }

    /// <summary>
    /// 是否在動
    /// </summary>
    public bool isWalk { get; protected set; }

    public Rigidbody2D rbody2D;
    /// <summary>
    /// 是否不跟隨平台移動
    /// </summary>
    public bool isNoFollowFloor;
    /// <summary>
    /// 方向
    /// </summary>
    public bool isRightDirection
    {
        get
        {
            return _isRightDirection;
        }
        set
        {
            _isRightDirection = value;
            // A 180° turn around y flips transform.right, which sets the bullet spawn offset in
            // FireBullet and the push direction on ice.
            transform.rotation = Quaternion.Euler(new Vector3(0, _isRightDirection ? 0 : 180, 0));
        }
    }
    /// <summary>
    /// 當前要移動的平台
    /// </summary>
    protected Transform mFloorTrans;
    private Vector3 floorCurrentPos;

    public int hpMax { get; private set; }
    /// <summary>
    /// 目前生命值
    /// </summary>
    public int hp {
        get
        {
            return _hp;
        }
        // Values of 0 or less clamp to 0 and call Death on every such assignment; values above
        // hpMax clamp to hpMax. For example, hp 30 hit for 50 becomes 0 and the organism dies.
        private set
        {
            _hp = value;
            if(_hp <= 0)
            {
                _hp = 0;
                Death();
            }
            else if (_hp > hpMax)
            {
                _hp = hpMax;
            }

        }
    }
    public int atk { get; private set; }

    private bool _isRightDirection;
    private int _hp;
    private System.Action InjuredEvent;

    private SpriteRenderer bodySR;
    private Material bodyMaterial;
    private Material bodyMaterialInjured;

    protected virtual void Awake()
    {
        // Needs a child named "Body" with a SpriteRenderer. Its instanced material is stored so
        // the damage flash can restore it.
        bodySR = transform.Find("Body").GetComponent<SpriteRenderer>();
        bodyMaterial = bodySR.material;
        bodyMaterialInjured = Resources.Load<Material>("Other/Material/BodyMaterialInjured");
    }
    /// <summary>
    /// 設置生物體參數及武器
    /// </summary>
    /// <param name="value"></param>
    protected void SetOrganism(OrganismData value)
    {
        // hpMax must be set before hp so the setter clamps against the new maximum. A data hp of 0
        // or less kills the organism at once.
        isDeath = false;
        organismData = value;
        hpMax = organismData.hp;
        hp = organismData.hp;
        atk = organismData.atk;
        // Loads the weapon data for the bullet chosen in the inspector.
        SetBullet(bullet);
    }
    /// <summary>
    /// 設置攻擊武器
    /// </summary>
    /// <param name="value"></param>
    public void SetBullet(eBullet value)
    {
        bullet = value;
        bulletData = BulletController.instance.GetData((int)value);
    }
    /// <summary>
    /// 計算子彈的攻擊力
    /// </summary>
    protected virtual int BulletAtk()
    {
        return (int)(atk * bulletData.atkCoe);
    }
    /// <summary>
    /// 發射子彈
    /// </summary>
    public void FireBullet()
    {
        FireBullet(transform.position);
    }
    public virtual void FireBullet(Vector3 pos)
    {
        //非生命體，無法發射子彈
        if (isDeath) return;
        // Takes a pooled bullet of this type, spawns it fireDis ahead along the facing direction,
        // and fires it at the organism's z angle with the damage from BulletAtk.
        BulletController.instance.bulletRecycle.Use((int)bullet, pos + transform.right * bulletData.fireDis)
            .GetComponent<BulletBase>().Fire(this, transform.rotation.eulerAngles.z, BulletAtk());
    }
    /// <summary>
    /// 受傷
    /// </summary>
    /// <param name="atk"></param>
    public virtual void Injured(int atk)
    {
        // The hp setter may call Death here. The injured event still runs after that, but the 0.02
        // s flash runs only if the organism survived.
        hp -= atk;
        if (InjuredEvent != null) InjuredEvent();
        if (!isDeath)
        {
            StopCoroutine("IE_Injured");
            StartCoroutine(IE_Injured());
        }
    }

    IEnumerator IE_Injured()
    {
        bodySR.material = bodyMaterialInjured;
        yield return new WaitForSeconds(0.02f);
        bodySR.material = bodyMaterial;
    }
    /// <summary>
    /// 加入受傷偵測
    /// </summary>
    /// <param name="value">受傷時的事件</param>
    public void AddInjuredEvent(System.Action value)
    {
        InjuredEvent += value;
    }
    /// <summary>
    /// 清除受傷事件
    /// </summary>
    public void ClearInjuredEvent()
    {
        InjuredEvent = null;
    }
    /// <summary>
    /// 物件死亡
    /// </summary>
    public virtual void Death()
    {
        // A deathNb of -1 means no effect; any other value indexes GameController's death-effect
        // pool. Deactivating the object triggers OnDisable, which unregisters it.
        isDeath = true;
        AudioManager.instance.Play(eBattleAudioStatus.Battle, (int)eBattleAudioBattle.Death);
        if (organismData.deathNb != -1)
        {
            GameController.instance.UseDeathEffect(organismData.deathNb, transform.position);
        }
        gameObject.SetActive(false);
    }

    protected void FloorPosMove()
    {
        if (!isNoFollowFloor)
        {
            if (mFloorTrans)
            {
                // Adds the floor's movement since the last frame. For example, a floor moving from
                // (2,0) to (2.5,0) moves an organism at (3,1) to (3.5,1). The Vector2 sets z to 0.
                Vector2 v = mFloorTrans.position - floorCurrentPos + transform.position;
                floorCurrentPos = mFloorTrans.position;
                transform.position = v;
            }
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D coll)
    {
        switch (coll.tag)
        {
            case "Death":
                //離開場景使物件消失
                Destroy(gameObject);
                break;
        }
    }
    protected virtual void OnTriggerStay2D(Collider2D coll)
    {
        switch (coll.tag)
        {
            case "Floor":
            case "Box":
                // The first qualifying floor is kept until it is left. It counts only if the
                // organism is more than 0.65 units above it, so a ceiling touching the head is
                // ignored.
                if (!mFloorTrans)
                {
                    //為了不讓頭部與天花板碰撞而誤會是平台
                    if (transform.position.y - coll.transform.position.y > 0.65f)
                    {
                        mFloorTrans = coll.transform;
                        floorCurrentPos = mFloorTrans.position;
                    }
                }
                break;
        }
    }
    protected virtual void OnTriggerExit2D(Collider2D coll)
    {
        switch (coll.tag)
        {
            case "Floor":
            case "Box":
                // Only leaving the current floor clears it; leaving some other floor or box has no
                // effect.
                if (mFloorTrans == coll.transform)
                {
                    mFloorTrans = null;
                }
                break;
        }
    }
    public void OnEnable()
    {
        OrganismArray.Add(this);
        GameController.organismAL.Add(this);
    }

    public void OnDisable()
    {
        OrganismArray.Remove(this);
        GameController.organismAL.Remove(this);
    }
    /// <summary>
    /// 關掉活動腳本
    /// </summary>
    public void DisableObj()
    {
        // CancelInvoke stops any InvokeRepeating firing, such as BoreholeCtrl's. Disabling the
        // component stops Update and runs OnDisable, which removes it from both lists.
        CancelInvoke();
        StopAllCoroutines();
        enabled = false;
    }
}
