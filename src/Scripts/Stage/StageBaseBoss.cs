/*
 * A boss stage. Start registers a callback on the boss's injured event and slides the boss HP bar
 * into view. Each hit sets the real bar at once and restarts a coroutine that lets the trailing
 * bar catch up. If isBossDeathVictory is set, the boss's death makes the protagonist win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageBaseBoss : StageBase
{
    public bool isBossDeathVictory;
    public OrganismBase bossTarget;
    public RectTransform hpBarRT;
    public Image virtualHpImage;
    public Image hpImage;
    private Coroutine hpInjuredCoroutine;

    protected override void Start()
    {
        base.Start();

        /// 讀取敵方的攻擊
        bossTarget.AddInjuredEvent(WallsInjured);

        /// 播放HP進場
        StartCoroutine(IE_HpBar());
    }

    /// <summary>
    /// 牆壁受傷事件
    /// </summary>
    private void WallsInjured()
    {
        /// 實驗血條
        hpImage.fillAmount = 1.0f / bossTarget.hpMax * bossTarget.hp;

        // Restarts the trailing animation so that only one coroutine drives the virtual bar.
        if (hpInjuredCoroutine != null) StopCoroutine(hpInjuredCoroutine);
        hpInjuredCoroutine = StartCoroutine(IE_InjuredHp());

        // Checked on every hit, so the hit that kills the boss also triggers the protagonist's
        // victory.
        if(isBossDeathVictory && bossTarget.isDeath)
        {
            GameController.instance.protagonistCtrl.Victory();
        }
    }

    IEnumerator IE_InjuredHp()
    {
        // The catch-up has two phases. First it closes 2% of the gap per frame until the gap is no
        // more than 0.1, then it moves 0.1 per second until it lands exactly on the target.
        float val = hpImage.fillAmount;

        /// 第一階段 較快速往目的地走
        while (virtualHpImage.fillAmount - val > 0.1)
        {
            virtualHpImage.fillAmount = Mathf.Lerp(virtualHpImage.fillAmount, val, 0.02f);
            yield return null;
        }

        /// 第二階段 較慢速往目的地走
        while (virtualHpImage.fillAmount != val)
        {
            virtualHpImage.fillAmount = Mathf.MoveTowards(virtualHpImage.fillAmount, val, Time.deltaTime * 0.1f);
            yield return null;
        }
    }

    IEnumerator IE_HpBar()
    {
        // The bar starts at y 520 and slides to 400 at 120 units per second, so it arrives in one
        // second.
        hpBarRT.anchoredPosition = new Vector2(0, 520);
        hpBarRT.gameObject.SetActive(true);
        float posY = hpBarRT.anchoredPosition.y;
        float targetPosY = 400;
        while (posY != targetPosY)
        {
            posY = Mathf.MoveTowards(posY, targetPosY, Time.deltaTime * 120);
            hpBarRT.anchoredPosition = new Vector2(0, posY);
            yield return null;
        }

        StopCoroutine("IE_HpBar");
    }
}
