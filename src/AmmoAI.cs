/*
 * Moves a projectile forward each physics step and probes a short distance ahead with a ray on
 * target_mask. A hit on an object tagged target_tag deals armor-reduced damage to its AI, then
 * explodes and removes the shell. A rock hit only explodes it. Subclasses that implement IAmmoAI
 * supply their own armor formula and react to other tags through HitToObject.
 */
using UnityEngine;

public class AmmoAI : MonoBehaviour {

    protected const string brick_tag = "brick";
    protected const string rock_tag = "rock";
    public GameObject smallExplosion;
    public LayerMask target_mask;
    public string target_tag;

    public float speed_move = 2f;
    protected float damage = 50f;

    public bool onGismo;

    protected RaycastHit2D r_hit;

    IAmmoAI iAmmo;

    virtual protected void Awake()
    {
        smallExplosion.SetActive(false);
    }

    void Start ()
    {

        // This stays null unless the subclass implements IAmmoAI. Start runs before the first
        // FixedUpdate, so the checks below see the final value.
        iAmmo = this as IAmmoAI;
    }

    virtual protected void FixedUpdate ()
    {
        gameObject.transform.Translate(Vector2.up * speed_move * Time.fixedDeltaTime);

        // The ray is 0.1 units long along local up, the same ray OnDrawGizmos draws.
        r_hit = Physics2D.Raycast(gameObject.transform.position, gameObject.transform.TransformDirection(Vector2.up), 0.1f, target_mask);
        if (!r_hit) return;

        if (r_hit.collider.gameObject.tag == target_tag)
        {
            AI ai_target = r_hit.collider.gameObject.GetComponent<AI>();

            if (iAmmo != null)
                iAmmo.CalculateDamageForArmor(ai_target);
            else
            {
                // For example, armor 10 gives 0.1, so a damage of 50 becomes 45.
                float armor = ai_target.current_armor / 100; //перевод броски из обычных единиц в проценты (от 0 до 1) (<1; где 1=100%>)
                damage = damage - (damage * armor);         // формула -> дамаг = дамаг - дамаг * на процент от брони
            }

            ai_target.SetDamage(damage);

            DetonateAmmo();

            Destroy(gameObject);
        }
        if (r_hit.collider.gameObject.tag == rock_tag)
        {
            DetonateAmmo();
            Destroy(gameObject);
        }

        // This runs for every hit, including objects that are neither target nor rock, so
        // subclasses can handle tags such as brick.
        if (iAmmo != null)
            iAmmo.HitToObject();
    }

    //метод, который задает урон патрона в соответствии с полученным значением урона
    public void SetDamage(float damage) { this.damage = damage; }

    // отображение луча проверки попадания патрона
    void OnDrawGizmos()
    {
        if (onGismo)
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawRay(transform.position, transform.TransformDirection(Vector2.up * 0.1f)); // выпускаем луч вверх
        }
    }

    virtual protected void DetonateAmmo() {

        if (smallExplosion)
        {
            // The effect is detached so it outlives the shell destroyed right after, and it is
            // removed one second later.
            smallExplosion.transform.parent = null;
            smallExplosion.SetActive(true);
            Destroy(smallExplosion, 1f);
        }
    }
}
