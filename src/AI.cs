using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared base for towers and enemies. It finds the nearest object tagged enemy_tag within
/// max_attack_distance, turns the turret toward it and spawns ammo prefabs.
/// </summary>
public class AI : MonoBehaviour
{
    public GameObject turret;

    private List<GameObject> targets;
    private GameObject current_target;
    /// <summary>
    /// Subclasses must assign this before calling base.Start, because Start launches the search
    /// that passes it to FindGameObjectsWithTag.
    /// </summary>
    protected string enemy_tag = string.Empty; // метка цели
    private float nearest_distance = float.MaxValue;

    public ParticleSystem smog_nuclear;
    public ParticleSystem smog_white;

    public float health = 1000f;
    public float armor = 10f;  
    public float damage = 50f; 
    public float max_attack_distance = 2f;
    public float shots_per_minute = 10f;
    public int length_firing_line = 3;

    public GameObject destroy_sprite;

    [SerializeField] protected float current_health;
    [HideInInspector] public float current_armor; //переменная текущей брони

    public GameObject ammo;
    public LayerMask target_mask; // маска цели    
    
    public GameObject gun_berel_end; // точка выстрела

    protected float time_between_shots;

    private bool isFiring;

    public GameObject radius_range;
    private float radius_scale = 0.5f; // масштаб (по отношению к дальности атаки) радиуса вокруг юнита для отображения радиуса атаки
    private float radius_timer;
    private float radius_time = 1f;

    private Tools tools;
    public AudioClip shotClip;

    protected virtual void Start()
    {
        current_health = health;

        destroy_sprite.SetActive(false);

        current_armor = armor;
        // Armor is a percentage that ammo subtracts from damage. Armor 10 turns 50 damage into 45,
        // and at 100 the damage reaches zero.
        if (current_armor >= 100)
            Debug.LogError("Броня не может быть больше либо равна 100. " + gameObject.name + " невозможно будет уничтожить!!!");

        tools = gameObject.AddComponent<Tools>();

        // This is float division: 10 shots per minute gives 6 s, and 120 gives 0.5 s, which
        // switches AttackTarget to bursts.
        time_between_shots = 60 / shots_per_minute; // определение иттервала между зоронами в секундах, т.к. 1 секунда = 60 / shots_per_minute

        StartCoroutine(SearchNearestTarget());
    }

    protected virtual void Update()
    {

        if (radius_range)
        {
            // The range circle shows only for the selected unit, and only for radius_time seconds
            // after the last click on it.
            if (Game.selected_unit == gameObject)
            {
                if (radius_timer > 0)
                {
                    // With a scale of 0.5 and a range of 2, the circle's local scale is 1.
                    float radius_s = radius_scale * max_attack_distance;

                    radius_range.transform.localScale = new Vector2(radius_s, radius_s);
                    radius_range.SetActive(true);
                    radius_timer -= Time.deltaTime;
                }
                else
                    radius_range.SetActive(false);
            }
            else
                radius_range.SetActive(false);
        }
    }

    // метод, который выбирает юнит при каждом клике на конкретный юнит

    private void OnMouseDown()
    {
        if (radius_range)  // если окружность у юнита есть, то срабатывает таймер
        {
            // Every click restarts the display timer.
            radius_timer = radius_time; // при каждом клике на юниик, если радиус есть у юнита, то срабатывает таймер
            Game.selected_unit = gameObject; // выбранным юнитом становится объект на кототром кликнуто
            
        }
    }

    // метод, который выполняет проверку, находится ли юнит в радиусе поражения цели или нет,
    // если находится в целевом радиусе, то поворачиваем юнит на цель и запускаем проверку на видимость цели и продолжаем атаковать

    private IEnumerator SearchNearestTarget()
    {
        // Runs for the object's whole life. Unity stops the coroutine when the object is
        // destroyed.
        while (true)
        {
            // проверка, что цель была задана и что цель до сих пор достижима, если цель вышла за пределы зоны атаки, то цель обнуляется

            if (current_target) 
            {
                float distance_to_current_target = Vector2.Distance(transform.position, current_target.transform.position);
                if (distance_to_current_target > max_attack_distance || !TargetInSight())
                {
                    current_target = null; 
                }
            }

            //блок, при котором поиск ближайшей цели производится каждый кадр, т.е. если даже мы атакуем цель и в этот момент из-за другой стороны
            //к нам подбегает юнит, то мы атакем не оставшегося, а ближайшего к атакующему юниту. однако, проверки на видимость не осуществлялось

            GameObject nearest_target = null;
            // Reset on every pass so the previous pass's distance cannot block a farther target.
            nearest_distance = float.MaxValue;
            targets = new List<GameObject>(GameObject.FindGameObjectsWithTag(enemy_tag));
            foreach (GameObject target in targets)
            {
                float distance_to_target = Vector2.Distance(transform.position, target.transform.position);
                // Targets exactly at max range count. On equal distances the first one found is
                // kept.
                if (distance_to_target < nearest_distance && distance_to_target <= max_attack_distance)
                {
                    nearest_distance = distance_to_target;
                    nearest_target = target;
                }
            }
            // Overwrites the check above, so the nearest target in range always replaces the
            // current one.
            current_target = nearest_target;

            // если цель найдена, то поворачиваемся к ней и даже проверяем ее видимость

            if (current_target && nearest_distance <= max_attack_distance)
            {
                RotationToTarget(turret.transform, current_target.transform);
                // isFiring allows only one AttackTarget at a time. AttackTarget clears it after
                // its final wait.
                if (!isFiring)
                {
                    if (TargetInSight())
                    {
                        isFiring = true;
                        StartCoroutine(AttackTarget());
                    }
                }
            }

            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    private IEnumerator AttackTarget()
    {
        if (isFiring)
        {
            if (current_target)
            {
                // Intervals under one second fire a burst of length_firing_line shots and then
                // pause 1–2 s. Slower rates fire one shot per cycle.
                if (time_between_shots < 1)
                {
                    for (int i = 0; i < length_firing_line; i++)
                    {
                        yield return StartCoroutine(Shot());
                        yield return new WaitForSeconds(time_between_shots);
                    }
                    yield return new WaitForSeconds(Random.Range(1f, 2f));
                    isFiring = false;
                }
                else
                {
                    yield return StartCoroutine(Shot());
                    yield return new WaitForSeconds(time_between_shots);
                    isFiring = false;
                }
            }
            else
            {
                // If the target vanished before the attack began, wait briefly before firing is
                // allowed again.
                yield return new WaitForSeconds(0.1f);
                isFiring = false;
            }
        }
    }
    private IEnumerator Shot()
    {
        GameObject ammo_object = Instantiate(ammo, gun_berel_end.transform.position, gun_berel_end.transform.rotation);
        AmmoAI ai_ammo = ammo_object.GetComponent<AmmoAI>();
        ai_ammo.SetDamage(damage);

        if (current_target)
        {
            // The ammo damages only colliders carrying this tag. Without a target it keeps the tag
            // set on the prefab.
            ai_ammo.target_tag = current_target.tag;
            ai_ammo.target_mask = target_mask;
        }

        //проигрывание звука выстрела

        if (shotClip)   tools.CreateAudioSource("shotClip", 20.0f, 1f, shotClip, false, true, true);      
        
        yield return new WaitForSeconds(0.01f);
    }

    // метод, который при повреждении юнита высчитывает оставшееся здоровье

    public void SetDamage(float dmg) 
    { 
        if (current_health <= 0) return; // юнит уже уничтожен
        // Health clamps to zero instead of going negative.
        if (dmg > current_health)
            current_health = 0;
        else
            current_health -= dmg;

        if (current_health <= 0)
        {

            // Destroy is deferred to the end of the frame, so the smoke checks below still run.
            DestroyThisUnit();
        }

        // For example, 600 of 1000 gives 0.6 and starts white smoke. Below 330, nuclear smoke
        // starts as well.
        float percent_of_health = current_health / health;
        if (percent_of_health < 0.66f && smog_white && (!smog_white.isPlaying))
            smog_white.Play();
        if (percent_of_health < 0.33f && smog_nuclear && (!smog_nuclear.isPlaying))
            smog_nuclear.Play();
    }

    // метод, который когда здоровье юнита падает до 0 или ниже, вызывает взрыв юнита и уничтожает его

    protected virtual void DestroyThisUnit()
    {
        // Detached so the explosion outlives Destroy(gameObject). It is removed after one second.
        destroy_sprite.transform.parent = null;
        destroy_sprite.SetActive(true);
        Destroy(gameObject);
        Destroy(destroy_sprite, 1f);
    }

    // метод, который выполняет поворот юнита к цели, чаще всего турели 

    protected void RotationToTarget(Transform obj, Transform target)
    {
        Vector3 to = target.position - obj.position;
        // If the two positions coincide, the rotation is left as it is.
        if (to != Vector3.zero)
        {
            // Atan2(-x, y) measures the angle from up, counterclockwise, so the local up axis
            // faces the target. A target directly to the right gives -90°.
            float angle = Mathf.Atan2(-to.x, to.y) * Mathf.Rad2Deg;         
            obj.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        }
    }

    // метод, который проверяет, появилась ли видимость между юнитом и целью

    private bool TargetInSight()
    {
        if (!current_target)
            return false;

        return true;
    }
}
