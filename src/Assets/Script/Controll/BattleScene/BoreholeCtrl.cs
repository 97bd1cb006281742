using UnityEngine;

/// <summary>
/// 地底挖地洞類物
/// </summary>
public class BoreholeCtrl : EnemyBase {
    /// <summary>
    /// 開始攻擊的時間
    /// </summary>
    public float attackTime;
    /// <summary>
    /// 生成後開始攻擊秒數
    /// </summary>
    public float attackStartTime = 3;
	
    void Start () {
        // The first shot comes attackStartTime seconds after start, then one every attackTime
        // seconds.
        InvokeRepeating("FireBullet", attackStartTime, attackTime);
	}
}
