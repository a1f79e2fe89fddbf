using UnityEngine;

public class BulletAI : AmmoAI, IAmmoAI
{
    public void CalculateDamageForArmor(AI ai_target)
    {
        float armor = ai_target.current_armor / 100;
        // With damage 50: armor 60 deals 1, armor 40 deals (50-20)/2 = 15, and armor 20 deals 40.
        if (armor > 0.5f) damage = 1; // если процент брони выше 50%, то урона наносится слишком мало, однако он присутствует
        else if (armor >= 0.25f && armor <= 0.5f) damage = (damage - (damage * armor)) / 2;                 // если от 25 до 50 процентов, то урон рассчитывается с делением вдвое
        else damage = damage - (damage * armor);                                                     // в остальных случаях (менее 25% прочности), формула -> дамаг = дамаг - дамаг * на процент от брони
    }

    public void HitToObject()
    {
        // Bricks stop bullets but are not destroyed.
        if (r_hit.collider.gameObject.tag == brick_tag)
        {
            DetonateAmmo();
            Destroy(gameObject);
        }
    }
}
