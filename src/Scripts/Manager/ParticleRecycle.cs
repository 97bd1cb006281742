/*
 * Keeps one pool of instantiated objects for each Resources path. Use first prunes destroyed
 * entries, then reactivates an inactive object at the position. When none is inactive, it
 * instantiates a new one and adds it to that path's pool. An object becomes reusable only once
 * something deactivates it, and nothing here does.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物件回收：每種物件一個池，重複使用已關閉的物件
/// </summary>
public class ParticleRecycle
{
    private string[] mPaths;
    private List<GameObject>[] mPools;

    public ParticleRecycle(string[] paths)
    {
        mPaths = paths;
        mPools = new List<GameObject>[paths.Length];
        for (int i = 0; i < paths.Length; i++)
        {
            mPools[i] = new List<GameObject>();
        }
    }

    /// <summary>
    /// 在指定位置使用物件，沒有可用的才產生新的
    /// </summary>
    /// <param name="index">物件的編號</param>
    /// <param name="pos">位置</param>
    public GameObject Use(int index, Vector3 pos)
    {
        // Destroyed objects compare false in Unity, so they are dropped before the search reads
        // activeSelf on them.
        mPools[index].RemoveAll(obj => !obj);
        GameObject go = mPools[index].Find(obj => !obj.activeSelf);
        if (go)
        {
            go.transform.position = pos;
            go.SetActive(true);
        }
        else
        {
            go = Object.Instantiate(Resources.Load<GameObject>(mPaths[index]), pos, Quaternion.identity);
            mPools[index].Add(go);
        }
        return go;
    }
}
