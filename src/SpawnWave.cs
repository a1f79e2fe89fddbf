/*
 * Describes one wave as per-type unit counts plus a lead-in wait and a spawn duration. Awake
 * builds one SpawnUnitsGroup for each of the eleven unit types, each holding the SpawnManager
 * found on this object or a parent. Spawn starts a coroutine for every group that has units, so
 * all types spawn in parallel, then waits timeSpawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnWave : MonoBehaviour {
    public bool endWave;
    public float timeWait = 5f;
    public float timeSpawn = 10f;
    public int amountJeepMG;
    public int amountJeepRocket;

    public int amountTankKrestovik;
    public int amountTankMamontT1;
    public int amountTankMamontT3;
    public int amountTankIsv;

    public int amountAPC;
    public int amountHelicopter;
    public int amountTankBoss;
    public int amountBoatGun;
    public int amountBoatMissile;

    List<SpawnUnitsGroup> unitGroups;
    SpawnManager sm;

    private void Awake()
    {
        // Searches this object and then its parents; every group stores this reference for
        // instantiation.
        sm = gameObject.GetComponentInParent<SpawnManager>();
        // Counts and timeSpawn are read once here, so later edits to the amount fields do not
        // affect the groups.
        unitGroups = new List<SpawnUnitsGroup>()
        {
            new SpawnUnitsGroup(SpawnManager.TypeUnit.JEEP_MG, amountJeepMG, timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.JEEP_ROCKET, amountJeepRocket, timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.TANK_KRESTOVIK, amountTankKrestovik, timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.TANK_MAMONT_T1, amountTankMamontT1, timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.TANK_MAMONT_T3, amountTankMamontT3, timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.TANK_ISV, amountTankIsv, timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.APC, amountAPC, timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.HELICOPTER, amountHelicopter, timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.TANK_BOSS, amountTankBoss, timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.BOAT_GUN, amountBoatGun, timeSpawn, sm),
            new SpawnUnitsGroup(SpawnManager.TypeUnit.BOAT_MISSILE, amountBoatMissile, timeSpawn, sm)
        };
        
    }

    public IEnumerator Spawn()
    {
        foreach (var gr in unitGroups)
        {
            if (gr.count > 0)
            {
                // Started without being awaited. The wait below still covers all groups, because
                // each spreads its last unit within the same timeSpawn.
                StartCoroutine(gr.Spawn());
                
            }
        }
        yield return new WaitForSeconds(timeSpawn);
    }

}
