/*
 * A pressure switch that toggles a set of targets between two poses. Start records each target's
 * initial local position and rotation as its off pose. Any body with a Rigidbody2D entering the
 * trigger flips the state once, recolors the switch and restarts movement. Update then moves each
 * target toward its on or off pose until it matches and is marked finished.
 */
using UnityEngine;

public class SwitchBtnCtrl : MonoBehaviour {
    public SpriteRenderer switchSR;
    public SSwitchBtn[] switchBtn;
    private bool isEnable;
    private bool isHaveObj;

	// Update is called once per frame
	void Update () {
        for (int i = 0; i < switchBtn.Length; i++)
        {
            if (switchBtn[i].isEnd == false)
            {
                // When enabled, targets head to their configured pose. When disabled, they return
                // to the pose recorded in Start.
                Vector3 posTarget = isEnable ? switchBtn[i].targetPos : switchBtn[i].targetCurrentPos;
                Vector3 eulerTarget = isEnable ? switchBtn[i].targetRotate : switchBtn[i].targetCurrentRotate;
                // A target is marked finished only when both its position and its rotation match
                // the goal.
                if (switchBtn[i].targetTrans.localPosition == posTarget)
                {
                    if (switchBtn[i].targetTrans.localRotation.eulerAngles == eulerTarget)
                    {
                        switchBtn[i].isEnd = true;
                        continue;
                    }
                }
                // An axis whose speed is 0 or less is never moved.
                if (switchBtn[i].isNothingPos == false)
                {
                    switchBtn[i].targetTrans.localPosition = Vector3.MoveTowards(switchBtn[i].targetTrans.localPosition, posTarget, Time.deltaTime * switchBtn[i].speed);
                }
                if (switchBtn[i].isNothingRotate == false)
                {
                    switchBtn[i].targetTrans.localRotation = Quaternion.RotateTowards(switchBtn[i].targetTrans.localRotation, Quaternion.Euler(eulerTarget), Time.deltaTime * switchBtn[i].rotateSpeed);
                }
            }
        }
	}

    private void Start()
    {
        for (int i = 0; i < switchBtn.Length; i++)
        {
            // A speed of 0 or less turns off position movement for that target. Rotation is
            // handled the same way.
            switchBtn[i].isNothingPos = !(switchBtn[i].speed > 0);
            switchBtn[i].targetCurrentPos = switchBtn[i].targetTrans.localPosition;

            switchBtn[i].isNothingRotate = !(switchBtn[i].rotateSpeed > 0);
            switchBtn[i].targetCurrentRotate = switchBtn[i].targetTrans.localRotation.eulerAngles;
        }
    }

    void Switch()
    {
        AudioManager.instance.Play(eBattleAudioStatus.Battle, (int)eBattleAudioBattle.Btn, Vector3.zero);

        // Red means enabled and green means disabled.
        isEnable = !isEnable;
        switchSR.color = isEnable ? Color.red : Color.green;
        for (int i = 0; i < switchBtn.Length; i++)
        {
            // Clearing every isEnd flag makes Update move all targets toward the new goal.
            switchBtn[i].isEnd = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // isHaveObj keeps a body resting on the switch from toggling it again. Any Rigidbody2D
        // leaving the trigger clears the flag.
        if(coll.GetComponent<Rigidbody2D>() && isHaveObj == false)
        {
            isHaveObj = true;
            Switch();
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.GetComponent<Rigidbody2D>() && isHaveObj)
        {
            isHaveObj = false;
        }
    }
}
