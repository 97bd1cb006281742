/*
 * Holds the bullet table: attack coefficient, speed, lifetime, cooldown and spawn offsets for each
 * bullet kind. After SetBulletRecycle it also holds two particle pools built from that table, one
 * for bullets and one for hit effects.
 */
using UnityEngine;

public class BulletController
{
    public static BulletController instance = new BulletController();

    /// <summary>
    /// Each entry's position is the index that GetData and both pools use. Callers index the pools
    /// with (int)eBullet, so this order has to line up with the enum values.
    /// </summary>
    private BulletDatabse[] Data = new BulletDatabse[] {
        new BulletDatabse() { bullet = eBullet.General, name = "一般子彈", atkCoe = 3, speed = 15, time = 2, cd = 3, },
        new BulletDatabse() { bullet = eBullet.Laser, name = "雷射子彈", atkCoe = 0.3f, speed = 30, time = 2, cd = 0.2f, fireDis = 1, offset = new Vector3(1,0,0)},
        new BulletDatabse() { bullet = eBullet.Thunder, name = "雷電子彈", atkCoe = 15, speed = 45, time = 2, cd = 8, triDis = 1, fireDis = 1, offset = new Vector3(2,0,0), rotate = new Vector3(0,0,90),},
        new BulletDatabse() { bullet = eBullet.None, name = "無"},

    };

    public ParticleRecycle bulletRecycle { get; private set; }
    public ParticleRecycle effectRecycle { get; private set; }
    public BulletDatabse GetData(int index)
    {
        return Data[index];
    }

    /// <summary>
    /// Returns this, so the call can be chained on instance.
    /// </summary>
    public BulletController SetBulletRecycle()
    {
        string[] bulletNames = new string[Data.Length];
        string[] effectNames = new string[Data.Length];
        for (int i = 0; i < Data.Length; i++)
        {
            // Resource paths come from the enum name. For Laser they are
            // "Battle/Bullet/Laser/LaserBullet" and "Battle/Bullet/Laser/LaserEffect".
            bulletNames[i] = string.Format("Battle/Bullet/{0}/{0}Bullet", Data[i].bullet);
            effectNames[i] = string.Format("Battle/Bullet/{0}/{0}Effect", Data[i].bullet);
        }

        bulletRecycle = new ParticleRecycle(bulletNames);
        effectRecycle = new ParticleRecycle(effectNames);
        return this;
    }

}
