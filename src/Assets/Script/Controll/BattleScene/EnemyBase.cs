/*
 * Enemy base class: its Awake looks up the enemy's data by enemyEnum, raises the base hp by
 * enemylevel tenths, and hands the result to SetOrganism. It also overrides bullet damage so that
 * weapons with longer cooldowns hit for less per shot.
 */
using UnityEngine;

/// <summary>
/// 敵人
/// </summary>
public class EnemyBase : OrganismBase
{
    /// <summary>
    /// 當前敵人類型
    /// </summary>
    public eEnemy enemyEnum;
    /// <summary>
    /// 敵人等級，會關係敵人血量
    /// </summary>
    public int enemylevel;
    /// <summary>
    /// 當前的障敵人資料庫
    /// </summary>
    public EnemyData mEnemyData { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        EnemyDatabase enemyDatabase = EnemyController.instance.GetData(enemyEnum);
        mEnemyData = enemyDatabase.enemyData;
        SetOrganism(EnemyLevelCalculate(enemyDatabase.organismData));
    }
    /// <summary>
    /// 依照等級調整敵人生物體資料
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private OrganismData EnemyLevelCalculate(OrganismData value)
    {
        // Integer math adds a tenth of the base hp per level, rounded down. For example, hp 50 at
        // level 3 gives 150 / 10 = 15, so the enemy gets 65 hp. At level 0 the hp is unchanged.
        int hp = ((value.hp * enemylevel) / 10);
        OrganismData od = value;
        od.hp += hp;
        return od;
    }
    protected override int BulletAtk()
    {
        // Damage is divided by the bullet cooldown, and the cast drops any fraction. For example,
        // atk 10, atkCoe 3 and cd 2 give 15.
        return (int)((organismData.atk * bulletData.atkCoe) / bulletData.cd);
    }
}
