/// <summary>
/// 生物體資料
/// </summary>
public struct OrganismData
{
    public string name;
    /// <summary>
    /// 陣營，同陣營的子彈不會互相傷害
    /// </summary>
    public int camp;
    public int hp;
    public int atk;
    /// <summary>
    /// 死亡特效編號，-1為沒有特效
    /// </summary>
    public int deathNb;
}

public class EnemyData
{
}

/// <summary>
/// Each kind's database entry joins the shared OrganismData values (name, camp, hp, atk and death
/// effect number) with a data class of its own kind; the obstacle and protagonist entries below are
/// built the same way.
/// </summary>
public class EnemyDatabase
{
    public OrganismData organismData;
    public EnemyData enemyData;
}

/// <summary>
/// 敵人種類，順序對應敵人資料表
/// </summary>
public enum eEnemy
{
    /// <summary>
    /// Walls is 0 and Borehole is 1, and these are the indices into that table.
    /// </summary>
    Walls,
    Borehole,
}

public class ObstacleData
{
}

public class ObstacleDatabase
{
    public OrganismData organismData;
    public ObstacleData obstacleData;
}

public class ProtagonistData
{
}

public class ProtagonistDatabase
{
    public OrganismData organismData;
    public ProtagonistData protagonistData;
}
