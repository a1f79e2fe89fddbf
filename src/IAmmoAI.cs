/*
 * Contract for ammo behaviour: damage against an AI target's armor, and a hit handler.
 */
using UnityEngine;
using AssemblyCSharp;
public interface IAmmoAI
{
    void CalculateDamageForArmor(AI ai_target);
    void HitToObject();
}
