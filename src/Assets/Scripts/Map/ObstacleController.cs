/*
 * Serves fixed stats for one obstacle from a static table; GetData indexes the array directly, so
 * only index 0 is valid.
 */
using UnityEngine;

public class ObstacleController
{
    public static ObstacleController instance = new ObstacleController();

    ObstacleDatabase[] Data = new ObstacleDatabase[]{
        //木箱子
        new ObstacleDatabase(){ organismData = new OrganismData{name ="木箱子", camp = 1, hp = 50, atk = 0 },  obstacleData = new ObstacleData{} },
    };


    public ObstacleController()
    {
        
    }

    public ObstacleDatabase GetData(int index)
    {
        return Data[index];
    }
}
