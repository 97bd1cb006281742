/*
 * Obstacle box that, after the base Awake finds its body sprite, loads its stats from
 * ObstacleController entry 0 and each frame rides along with whatever floor it stands on.
 */
using UnityEngine;

/// <summary>
/// 箱子障礙物控制
/// </summary>
public class BoxCtrl : OrganismBase
{
    /// <summary>
    /// 當前的障礙物資料庫
    /// </summary>
    private ObstacleData mObstacleData;

    protected override void Awake()
    {
        base.Awake();
        ObstacleDatabase database = ObstacleController.instance.GetData(0);
        mObstacleData = database.obstacleData;
        SetOrganism(database.organismData);
    }

    void Update()
    {
        FloorPosMove();
    }
}
