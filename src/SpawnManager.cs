/*
 * Runs enemy waves. SpawnManager maps each unit type to a prefab, then walks the waves array in
 * order: for each wave it arms the spawn point's portal for the wave's wait time, waits, closes
 * it, and runs the wave's own spawn coroutine before moving on. SpawnPointManager shows the portal
 * only during the last three seconds of that countdown. SpawnUnitsGroup spreads one unit type's
 * instances evenly over a wave's spawn time and gives each the shared waypoints object. Three
 * seconds after the last wave, endSpawn becomes true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour {
    public enum TypeUnit{
        JEEP_MG, JEEP_ROCKET, TANK_KRESTOVIK, TANK_MAMONT_T1, TANK_MAMONT_T3,
        TANK_ISV, APC, HELICOPTER, TANK_BOSS, BOAT_GUN, BOAT_MISSILE
    }
    public GameObject waypoints;
    public GameObject prefJeepMG;
    public GameObject prefJeepRocket;
    public GameObject prefTankKrestovik;
    public GameObject prefTankMamontT1;
    public GameObject prefTankMamontT3;
    public GameObject prefTankISV;
    public GameObject prefAPC;
    public GameObject prefHelicopter;
    public GameObject prefBOSS;
    public GameObject prefBoatGun;
    public GameObject prefBoatMissile;

    public Dictionary<TypeUnit, GameObject> unitPrefabs;
    public Transform spawnPoint;
    public bool endSpawn;
    public GameObject[] waves;
    public int index_current_wave;
    public SpawnWave wave;
	// Use this for initialization
	void Awake ()
    {
        // Built in Awake, so the table exists before Start begins spawning; an unassigned prefab
        // maps to null.
        unitPrefabs = new Dictionary<TypeUnit, GameObject>()
        {
            { TypeUnit.JEEP_MG, prefJeepMG },
            { TypeUnit.JEEP_ROCKET, prefJeepRocket },
            { TypeUnit.TANK_KRESTOVIK, prefTankKrestovik },
            { TypeUnit.TANK_MAMONT_T1, prefTankMamontT1 },
            { TypeUnit.TANK_MAMONT_T3, prefTankMamontT3 },
            { TypeUnit.TANK_ISV, prefTankISV },
            { TypeUnit.APC, prefAPC },
            { TypeUnit.HELICOPTER, prefHelicopter },
            { TypeUnit.TANK_BOSS, prefBOSS },
            { TypeUnit.BOAT_GUN, prefBoatGun },
            { TypeUnit.BOAT_MISSILE, prefBoatMissile }
        };

        // Only logs; nothing here stops the spawn coroutine from starting.
        if (!spawnPoint)
        {
            Debug.LogError("Не установлена точка спауна юнитов");
        }
    }
	
	void Start ()
    {
        StartCoroutine(Spawn());
    }

    private IEnumerator Spawn()
    {
        while (index_current_wave < waves.Length)
        {
            wave = waves[index_current_wave].GetComponent<SpawnWave>();
            SpawnPointManager spm = spawnPoint.GetComponent<SpawnPointManager>();
            spm.ActivatePortal(wave.timeWait);
            yield return new WaitForSeconds(wave.timeWait);
            spm.DeactivatePortal();
            // Yielding the nested coroutine holds the next wave until this wave's Spawn has waited
            // its timeSpawn.
            yield return StartCoroutine(wave.Spawn());
            index_current_wave++;
        }
        yield return new WaitForSeconds(3f);
        endSpawn = true;
    }

}
public class SpawnPointManager : MonoBehaviour
{
    public GameObject portal;
    private float timer_wait_spawn;
    private bool is_active;

    private void Update()
    {
        if (is_active)
        {
            // Example: ActivatePortal(5) keeps the portal hidden for the first two seconds, shows
            // it while the timer is in (0, 3], and hides it once the timer reaches zero.
            if (timer_wait_spawn <= 3f && timer_wait_spawn > 0 && !portal.gameObject.activeSelf)
            {
                portal.SetActive(true);
            }
            if (timer_wait_spawn > 0)
            {
                timer_wait_spawn -= Time.deltaTime;
            }
            else
            {
                DeactivatePortal();
            }
        }
    }

    public void ActivatePortal(float timer_wait_spawn)
    {
        this.timer_wait_spawn = timer_wait_spawn;
        is_active = true;
    }

    public void DeactivatePortal()
    {
        is_active = false;
        portal.SetActive(false);
    }
}

/// <summary>
/// As a struct, each Spawn call works on a copy, so decrementing count never changes the group
/// stored in a list.
/// </summary>
public struct SpawnUnitsGroup
{
    public SpawnManager.TypeUnit type_unit;
    public int count;
    float time_spawn;
    SpawnManager sm;

    public SpawnUnitsGroup(SpawnManager.TypeUnit type_unit, int count, float time_spawn, SpawnManager sm)
    {
        this.type_unit = type_unit;
        this.count = count;
        // Per-unit delay. For example, 10 seconds with count 4 gives 2.5 seconds between units. A
        // count of 0 yields float infinity, but Spawn then never loops.
        this.time_spawn = time_spawn / count;
        this.sm = sm;
    }

    public IEnumerator Spawn()
    {
        while (count > 0)
        {
            GameObject unit = UnityEngine.Object.Instantiate(sm.unitPrefabs[type_unit], sm.spawnPoint.position, sm.spawnPoint.rotation);
            // Needs every unit prefab to carry an EnemiesAI component.
            unit.GetComponent<EnemiesAI>().waypoints = sm.waypoints;
            count--;
            yield return new WaitForSeconds(time_spawn);
        }
        yield return new WaitForSeconds(0.1f);
    }
}
