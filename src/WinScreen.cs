/*
 * Shows the win screen: it pauses the game, plays the win sound and animation, then counts the
 * reward label up from 0 over one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class WinScreen : MonoBehaviour
{
    public Text money;
    public Animator anim;

    int reward;
    float money_anim_time = 1f;

    //Запуск экрана
    [ContextMenu("Show")]
    public void Show(int reward)
    {
        GameManager.instance.Pause();
        gameObject.SetActive(true);
        AudioManager.instance.PlaySound("win");
        this.reward = reward;
        anim.Play("WinScreen");
        AE_ShowMoney();
    }

    //Анимация вывода денег
    public void AE_ShowMoney()
    {
        StartCoroutine("cr_MoneyTick");
    }

    //Корутина анимации вывода денег
    IEnumerator cr_MoneyTick()
    {
        float t = 0;
        int val_at_tick = 0;

        // Unscaled time keeps the count moving regardless of Time.timeScale; a reward of 200 at t
        // = 0.5 shows 100.
        while (t < money_anim_time)
        {
            float percent = t / money_anim_time;
            val_at_tick = (int)(reward * percent);
            money.text = val_at_tick.ToString();
            t += Time.unscaledDeltaTime;
            yield return null;
        }

        // The loop ends before percent reaches 1, so the exact reward is written last.
        money.text = reward.ToString();
    }
}
