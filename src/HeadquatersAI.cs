using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeadquatersAI : MonoBehaviour 
{
    public float health = 10000.0f;
    [HideInInspector] public float current_health; // скрытая переменная текущеего значения здоровья
    public ParticleSystem smallSmoke; //дым при наносимом ущербе
    public ParticleSystem nuclearSmoke; //дым при наносимом большом ущербе
    public ParticleSystem detonation; //дым при взрыве штаба, уничтожении
    int crash_index; //счетчик, используемый при уничтожении штаба и считающий количество взрывов

    GameUI gui;

    private void Start()
    {
        current_health = health; //привязка текущего здоровья к макс. значению
        gui = FindObjectOfType<GameUI>(); 
    }

    private void Update()
    {
        // 7500 of 10000 gives "BASE: 75%". N0 rounds to a whole number.
        float base_current_health_percent = (current_health / health) * 100; //пересчет текущего здоровья базы в процент
        gui.base_health.text = string.Format("BASE: {0}%", base_current_health_percent.ToString("N0")); //выведение текущего процента в формате BASE 
    }

    public void SetDamage(float damage)                           // здесь высчитывается текущее значение здоровья
    {
        if (current_health <= 0) return; // штаб уже уничтожен, крах запущен один раз
        // Health clamps to zero instead of going negative.
        if (current_health < damage)
            current_health = 0;
        else
            current_health -= damage;

        // With 10000 health, light smoke starts below 8000 and heavy smoke below 4500.
        if (current_health < 0.8 * health && !smallSmoke.isPlaying)
            smallSmoke.Play();
        if (current_health < 0.45 * health && !nuclearSmoke.isPlaying)
            nuclearSmoke.Play();

        if (current_health <= 0)
        {
            current_health = 0;
            StartCoroutine(CrashHeadquaters()); // запуска корутины, для создания анимации и уничтожения штаба
        }
    }

    private IEnumerator CrashHeadquaters()
    {
        // Three detonations, each waiting the effect's duration plus 0.2 s.
        while (crash_index < 3)
        {
            detonation.Play();
            yield return new WaitForSeconds(detonation.duration + .2f);
            crash_index++;
        }
        // Three more seconds pass before the defeat panel appears.
        yield return new WaitForSeconds(3);
        Debug.Log("Упс... Вы проиграли.");
        gui.panelWinLose.SetActive(true);
        gui.win_lose_text.text = "DEFEAT";
        gui.win_lose_text.color = Color.red;
        gui.reward_stars.text = string.Empty;
        // A time scale of zero also halts scaled waits and every deltaTime-driven movement.
        Time.timeScale = 0; //остановка игры

    }

}
