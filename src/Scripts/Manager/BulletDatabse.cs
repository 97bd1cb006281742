using UnityEngine;

/// <summary>
/// 子彈種類，順序對應子彈資料表
/// </summary>
public enum eBullet
{
    General,
    Laser,
    Thunder,
    None,
}

/// <summary>
/// 子彈資料
/// </summary>
public class BulletDatabse
{
    public eBullet bullet;
    public string name;
    /// <summary>
    /// 攻擊係數
    /// </summary>
    public float atkCoe;
    public float speed;
    /// <summary>
    /// 存在時間
    /// </summary>
    public float time;
    /// <summary>
    /// 冷卻時間
    /// </summary>
    public float cd;
    /// <summary>
    /// 發射距離
    /// </summary>
    public float fireDis;
    /// <summary>
    /// 擊中特效距離
    /// </summary>
    public float triDis;
    public Vector3 offset;
    public Vector3 rotate;
}
