using UnityEngine;

public class RocketAI : AmmoAI, IAmmoAI
{

    private Tools tools;
    public AudioClip clipDetonate;

    public ParticleSystem brickDestroy;
    public float dmg_mult_heavy_armor = 2f;

    protected override void Awake()
    {
        base.Awake();
        tools = gameObject.AddComponent<Tools>();
    }

    public void CalculateDamageForArmor(AI ai_target)
    {
        float armor = ai_target.current_armor / 100;
        // Any armor above zero doubles the damage, so 50 becomes 100. At zero armor the formula
        // leaves the damage unchanged.
        if (armor > 0) damage = damage * dmg_mult_heavy_armor; // если у вражеского юнита есть хоть какая-то броня, то дамаг увеличивается. в таком случае нам не важно, сколько брони есть, на точный дамаг она в реакт-гранате не влияет
        else damage = damage - (damage * armor);                                                     // иначе формула -> дамаг = дамаг - дамаг * на процент от брони
    }

    public void HitToObject()
    {
        if (r_hit.collider.gameObject.tag == brick_tag)
        {
            DetonateAmmo();

            // The brick is removed only when brickDestroy is assigned. Otherwise only the
            // explosion plays.
            if (r_hit.collider.gameObject && brickDestroy)
            {
                if (clipDetonate)
                {
                    AudioSource source_detonate_brick = tools.CreateAudioSource("detonate_brick", 20f, 1f, clipDetonate, false, true, true);
                    // Detached so the sound keeps playing after the rocket is destroyed. It is
                    // removed after one second.
                    source_detonate_brick.gameObject.transform.parent = null;
                    Destroy(source_detonate_brick.gameObject, 1f);
                }

                brickDestroy.transform.parent = null;
                // The effect is moved to the brick before the brick is destroyed, then played and
                // removed after 0.5 s.
                brickDestroy.transform.position = r_hit.collider.gameObject.transform.position; //забираем позицию кирпича
                Destroy(r_hit.collider.gameObject); //удаляем его
                brickDestroy.Play();
                Destroy(brickDestroy.gameObject, 0.5f);

                Destroy(gameObject);

            }         
        }

    }
}
