/*
 * Runs a wall enemy's attack loop: after a one-second delay it picks a random borehole, fires from
 * that borehole's Gather point, hides the point again, and waits attackTime seconds, until the
 * inherited isDeath flag is set. For Laser and Thunder bullets it first grows the Gather point's
 * scale to gatherSize, one frame at a time, before each shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallsCtrl : EnemyBase
{
    public float attackTime;
    private Transform[] gathers;

    private float gatherSpeed = 0.05f;
    private float gatherSize = 0.05f;
    void Start()
    {
        Transform trans = transform.Find("Body/BoreholeRoot");
        gathers = new Transform[trans.childCount];
        for (int i = 0; i < gathers.Length; i++)
        {
            // Borehole children are named from 1, so slot i holds Borehole_{i+1}, and the array is
            // sized from BoreholeRoot's child count.
            gathers[i] = transform.Find(string.Format("Body/BoreholeRoot/Borehole_{0}/Gather", i + 1));
        }

        StartCoroutine(IE_Attack());
    }
    
    IEnumerator IE_Attack()
    {
        yield return new WaitForSeconds(1);
        /// 每 attackTime 秒實驗攻擊
        while (isDeath == false)
        {
            int bulletIndex = Random.Range(0, gathers.Length);
            if(bullet == eBullet.Laser || bullet == eBullet.Thunder)
            {
                // MoveTowards lands exactly on its target, so this loop ends. With gatherSpeed
                // 0.05, growing from 0 to 0.05 takes about one second.
                while (gathers[bulletIndex].transform.localScale.x != gatherSize)
                {
                    gathers[bulletIndex].transform.localScale = Vector3.MoveTowards(gathers[bulletIndex].transform.localScale, new Vector3(gatherSize, gatherSize), Time.deltaTime * gatherSpeed);
                    yield return null;
                }
            }

            FireBullet(gathers[bulletIndex].position);

            // Shrinking to zero makes the next charge on this borehole start from nothing.
            gathers[bulletIndex].transform.localScale = Vector3.zero;
            yield return new WaitForSeconds(attackTime);
        }
    }
}
