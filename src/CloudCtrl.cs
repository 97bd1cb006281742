/*
 * Scrolls a cloud leftward across the stage, then either wraps it back past the right edge or
 * destroys it once it passes the left end. Thunder clouds repeat a cycle: stop, darken, fire their
 * ThunderCtrl at the cloud's position, fade back and drift again. Update and the coroutine share
 * isAttack, which holds the cloud still during that cycle. While enabled, the cloud is listed in
 * GameController.organismAL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloudCtrl : MonoBehaviour, IOrganism 
{
    public float speed;
    public bool isThunder;
    public float thunderStartTime;
    public float thunderDelayTime;
    public bool isNoBack;

    public static ArrayList cloudCtrlAL = new ArrayList();
    
    SpriteRenderer spriteRenderer;
 	ThunderCtrl mThunderCtrl;

    bool isAttack;

    readonly Color idleColor = new Color(1, 1, 1, 1);
    readonly Color attackColor = new Color(0.5f, 0.5f, 0.5f, 1);

    float startingPosX;
    float endPosX;

    void Start() 
    {
        // Both ends are pushed out by the same amount: the cloud restarts at mapWidth plus this
        // value and wraps at its negative.
        var cloudHalfWidth = 12.799999f;
        startingPosX = StageBase.instance.mapWidth + cloudHalfWidth;
        endPosX = -cloudHalfWidth;

        if (isThunder) 
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            // Each thunder cloud creates one ThunderCtrl here and reuses it every cycle.
            mThunderCtrl = ((GameObject)Instantiate(Resources.Load("Battle/Prefab/SpecialBullet/CloudThunder"))).GetComponent<ThunderCtrl>();
            StartCoroutine(IE_Thunder());
        }
    }

 	void Update()
 	{
 		if (!isAttack) 
 		{
            transform.position += new Vector3(-(Time.deltaTime * speed), 0);
            if (transform.position.x <= endPosX) {
                if (isNoBack) 
                {
                    Destroy(gameObject);
                }
                else 
                {
                    transform.position = new Vector2(startingPosX, transform.position.y);
                }
            }
        }
    }
    
    IEnumerator IE_Thunder() 
    {
        yield return new WaitForSeconds(thunderStartTime);
        while(true) 
        {
            isAttack = true;
            yield return StartCoroutine(IE_Color(attackColor, 4F));
            mThunderCtrl.transform.position = transform.position;
            mThunderCtrl.Thunder();
            yield return StartCoroutine(IE_Color(idleColor, 3F));
            isAttack = false;
            yield return new WaitForSeconds(thunderDelayTime);
        }
    }
    
    IEnumerator IE_Color(Color targetColor, float speed) 
    {
        // Only the red channel is checked. With speed 4 at 60 fps, t is about 0.067, so the 0.5
        // gap from idle to attack shrinks below 0.03 in about 41 frames before the colour snaps.
        while (Mathf.Abs(spriteRenderer.color.r - targetColor.r) > 0.03) 
        {
        	spriteRenderer.color = Color.Lerp(spriteRenderer.color, targetColor, Time.deltaTime * speed);
            yield return null;
        }
        spriteRenderer.color = targetColor;
    }

    public void OnEnable()
    {
        GameController.organismAL.Add(this);
    }
    
    public void OnDisable()
    {
        GameController.organismAL.Remove(this);
    }
    
    /// <summary>
    /// Setting enabled to false also triggers OnDisable, which removes the cloud from organismAL
    /// and stops Update.
    /// </summary>
    public void DisableObj()
    {
        CancelInvoke();
        StopAllCoroutines();
        enabled = false;
    }
}
