/*
 * A lightning strike. Thunder() shows the body collapsed to zero height and fully opaque. Update
 * then stretches it toward (1,10,1), fades it out, and hides it. Touching the protagonist while
 * isAttack is set kills it. Any contact while isAttack is set starts the fade, shakes the camera
 * and spawns the thunder effect below this object.
 */
using UnityEngine;

public class ThunderCtrl : MonoBehaviour {

    public GameObject body;
    public SpriteRenderer bodySR;

    private bool isAttack;
    private bool isThunder;
    private bool isDisappear;

    private readonly Vector3 ThunderScaleTarget = new Vector3(1,10,1);
    private readonly Color ThunderColorTarget = new Color(1, 1, 1, 0);


    void Start () {
        // Hides the body until the first strike.
        Close();
    }
	
	// Update is called once per frame
	void Update () {
		if(isThunder)
        {
            /// 消失狀態
            if(isDisappear)
            {
                // Lerp by Time.deltaTime only approaches the target, so the fade ends once alpha
                // is within 0.01 of zero.
                if (Mathf.Abs(bodySR.color.a - ThunderColorTarget.a) > 0.01)
                {
                    bodySR.color = Color.Lerp(bodySR.color, ThunderColorTarget, Time.deltaTime);
                }
                else
                {
                    Close();
                }
            }
            else
            {
                // The stretch phase works the same way: once the scale is within 0.01 of (1,10,1),
                // it switches to fading.
                if (Vector3.Distance(body.transform.localScale, ThunderScaleTarget) < 0.01f)
                {
                    isDisappear = true;
                }
                else
                {
                    body.transform.localScale = Vector3.Lerp(body.transform.localScale, ThunderScaleTarget, Time.deltaTime * 1.5f);
                }
            }
        }
	}

    


    public void Thunder()
    {
        AudioManager.instance.Play(eBattleAudioStatus.BulletTrigger, (int)eBattleAudioBullet.Thunder, Vector3.zero);

        // Each strike starts from zero height and full white, whatever state the last strike ended
        // in.
        body.transform.localScale = new Vector3(1, 0, 1);
        bodySR.color = Color.white;
        isAttack = true;
        isThunder = true;
        isDisappear = false;
        body.SetActive(true);
    }

    void Close()
    {
        isThunder = false;
        isDisappear = false;
        body.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if(isAttack)
        {
            switch(coll.tag)
            {
                case "Protagonist":
                    ProtagonistCtrl protagonistCtrl = coll.GetComponent<ProtagonistCtrl>();
                    protagonistCtrl.Death();
                    break;
            }
            // Any contact while isAttack is set cuts the stretch short and starts the fade.
            isDisappear = true;
            GameController.instance.cameraRootCtrl.Shock();
            // The effect spawns 5.12 times this object's y scale below it. At scale 1 that is 5.12
            // units down.
            BulletController.instance.effectRecycle.Use((int)eBullet.Thunder, new Vector3(transform.position.x, transform.position.y - 5.12f * transform.localScale.y, 0));
        }
    }
}
