/*
 * Moves a pooled bullet in a straight line along its local right axis, damages an organism of
 * another camp that it touches, and switches itself off on a hit or when its lifetime ends.
 * Per-type settings come from BulletController, looked up by the bullet enum value. Fire must
 * supply the shooter and the attack before any hit is handled.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour 
{    
    public eBullet bullet;
    
    OrganismBase user;
    BulletDatabse bulletData;
    bool isRight;
    int atk;
    
    protected virtual void Awake() 
    {
        // Unity runs Awake before the first OnEnable, so bulletData is ready when OnEnable reads
        // the lifetime.
        bulletData = BulletController.instance.GetData((int)bullet);
        transform.localRotation = Quaternion.Euler(bulletData.rotate);
    }
    
    protected virtual void Update() 
    {
        transform.position += transform.right * bulletData.speed * Time.deltaTime;
    }
    
    public void Fire(OrganismBase user, float rotateZ, int atk) 
    {
        this.user = user;
        this.atk = atk;
        // This replaces the rotation set in Awake, so the bullet flies at rotateZ degrees.
        transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, rotateZ));
    }
    
    void Timer() 
    {
        gameObject.SetActive(false);
    }
    
    void OnEnable() 
    {
        // The lifetime restarts each time the pooled object is enabled, and OnDisable cancels any
        // pending Timer.
        Invoke("Timer", bulletData.time);
        AudioManager.instance.Play(eBattleAudioStatus.BulletHit, (int)bulletData.bullet);
    }
    
    void OnDisable() 
    {
        CancelInvoke();
    }
    
    protected virtual void OnTriggerEnter2D(Collider2D coll) 
    {
        OrganismBase target = coll.GetComponent<OrganismBase>();
        if(target) 
        {
            if (target.organismData.camp != user.organismData.camp) 
            {
                target.Injured(atk);
                AudioManager.instance.Play(eBattleAudioStatus.BulletTrigger, (int)bulletData.bullet);
                BulletController.instance.effectRecycle.Use((int)bullet
                                                    ,transform.position + transform.right * bulletData.triDis);
                gameObject.SetActive(false);
            }
        }
    }
}
