/*
 * Ice surface that keeps a list of Protagonist-tagged organisms inside its trigger, and each frame
 * pushes any of them that are standing above its pivot and not walking along their facing
 * direction at 1.2 units per second, so they slide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceFloorCtrl : MonoBehaviour {
    /// <summary>
    /// 當前站在冰上的生物
    /// </summary>
    private ArrayList mArrayList = new ArrayList();
	void Update () {
        ArrayList al = mArrayList.Clone() as ArrayList;
        foreach (OrganismBase obj in al)
        {
            if (!obj.isWalk)
            {
                // Only organisms higher than the ice's pivot are pushed, so touching it from below
                // or from the side does not cause sliding.
                if (obj.transform.position.y > transform.position.y)
                {
                    // transform.right follows OrganismBase.isRightDirection, because a 180° y
                    // rotation flips it, so the slide continues the way the organism faces.
                    obj.transform.position += obj.transform.right * Time.deltaTime * 1.2f;
                }
            }
        }
	}
    protected virtual void OnTriggerEnter2D(Collider2D coll)
    {
        switch (coll.tag)
        {
            case "Protagonist":
                mArrayList.Add(coll.GetComponent<OrganismBase>());
                break;
        }
    }
    protected virtual void OnTriggerExit2D(Collider2D coll)
    {
        switch (coll.tag)
        {
            case "Protagonist":
                // Entries are added on enter and removed on exit, so an organism leaves the list
                // when it leaves the trigger.
                mArrayList.Remove(coll.GetComponent<OrganismBase>());
                break;
        }
    }
}
