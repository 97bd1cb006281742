/*
 * Serves fixed stats for two enemy kinds from a static table; GetData casts the eEnemy value to
 * int as the array index, so that integer must be 0 or 1.
 */
using UnityEngine;

public class EnemyController
{
    public static EnemyController instance = new EnemyController();

    EnemyDatabase[] Data = new EnemyDatabase[]{
        //城牆
        new EnemyDatabase(){ organismData = new OrganismData{name ="城牆", camp = 2, hp = 100, atk = 3 },  enemyData = new EnemyData{} },
        //砲孔
        new EnemyDatabase(){ organismData = new OrganismData{ name ="砲孔", camp = 2, hp = 30, atk = 2 },  enemyData = new EnemyData{} },
    };


    public EnemyController()
    {
        
    }

    public EnemyDatabase GetData(eEnemy value) { return Data[(int)value]; }
}
