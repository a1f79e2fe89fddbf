/*
 * A shell whose armor reduction is linear. On striking a brick, it destroys the brick with a sound
 * and particle burst, then destroys itself.
 */
using UnityEngine;

public class WhizbangAI : AmmoAI, IAmmoAI
{

    private Tools tools;
    public AudioClip clipDetonate;

    public ParticleSystem brickDestroy;

    protected override void Awake()
    {
        base.Awake();
        // HitToObject needs this to spawn the detonation sound.
        tools = gameObject.AddComponent<Tools>();
    }

    public void CalculateDamageForArmor(AI ai_target)
    {
        float armor = ai_target.current_armor / 100;
        // For example, damage 50 against armor 40 gives 50 - 50 * 0.4 = 30.
        damage = damage - (damage * armor);                                                     // формула -> дамаг = дамаг - дамаг * на процент от брони
    }
    public void HitToObject()
    {
        if (r_hit.collider.gameObject.tag == brick_tag) 
        {
            DetonateAmmo();

            if (r_hit.collider.gameObject && brickDestroy)
            {
                if (clipDetonate)
                {
                    AudioSource source_detonate_brick = tools.CreateAudioSource("detonate_brick", 20f, 1f, clipDetonate, false, true, true);
                    // The sound is detached and timed so it keeps playing after the shell and
                    // brick are gone.
                    source_detonate_brick.gameObject.transform.parent = null;
                    Destroy(source_detonate_brick.gameObject, 1f);
                }

                brickDestroy.transform.parent = null;
                // The position is taken before the brick is destroyed. The burst is detached so it
                // survives the shell, and it is removed after 0.5 seconds.
                brickDestroy.transform.position = r_hit.collider.gameObject.transform.position; //забираем позицию кирпича
                Destroy(r_hit.collider.gameObject); //удаляем его
                brickDestroy.Play();
                Destroy(brickDestroy.gameObject, 0.5f);

                Destroy(gameObject);
            }           
        }

    }
}
