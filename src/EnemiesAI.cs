using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy that follows a waypoint route, attacks objects tagged "tower" and damages the headquarters
/// when the route ends.
/// </summary>
public class EnemiesAI : AI 
{

    public GameObject waypoints; //объект waypoints (в нем является массив объектов, отвечающих за точки движения юнита)
    public int cost_destroy = 50;

    private List<Transform> waypointList;  // массив waypoint-ов, в которые юнит должен попасть
    private int index_current_waypoint; // индекс текущей точки
    public float distance_to_change_waypoints = .2f;    // параметр, определяющий растояние до точки паверта, при котором юнит должен перейти на следующую точку

    public float speed_rotation_body = 10f;
    public float speed_move = 1.5f;
    public float damage_to_hq = 500f;

    Transform current_waypoint; // текущая точка
    GameObject headquaters;

    protected override void Start()
    {
        // Must be set before base.Start, which starts the target search.
        enemy_tag = "tower"; // тэг, присваиваемый строениям игрока на игровом поле

        // Looked up only once, so an object tagged "headquaters" must exist when the enemy spawns.
        headquaters = GameObject.FindGameObjectWithTag("headquaters"); //цель, к которой движутся наши юниты

        // определение маршрута движения

        waypointList = new List<Transform>();
        Transform[] points = waypoints.GetComponent<Waypoints>().waypoints;
        for (int i = 0; i < points.Length; i++)
        {
            waypointList.Add(points[i]);
        }
        // With an empty route MoveToPoint never runs, but Update still drives the unit straight
        // ahead.
        if (waypointList.Count > 0)
        {
            index_current_waypoint = 0;
            current_waypoint = waypointList[index_current_waypoint];
            StartCoroutine(MoveToPoint());
        }
        else
            Debug.Log("Отсутствует маршрут движения");

        base.Start(); // вызов базового метода, используемый для определения времени между зоронами 
    }
    protected override void Update()            // используется для движения юнита
    {
        base.Update();
        // Speed is constant along local up. MoveToPoint only steers, by rotating toward the
        // current waypoint.
        transform.Translate(Vector2.up * speed_move * Time.deltaTime);
    }

    protected override void DestroyThisUnit()
    {
        Game.gold += cost_destroy;
        base.DestroyThisUnit();
    }

    private IEnumerator MoveToPoint()
    {
        while (true)
        {
            if (index_current_waypoint < waypointList.Count)
            {
                float distance_to_waypoint = Vector2.Distance(transform.position, current_waypoint.position);
                if (distance_to_waypoint <= distance_to_change_waypoints)
                {
                    // Snapping onto the point keeps small overshoots from carrying into the next
                    // segment.
                    transform.position = current_waypoint.position;
                    index_current_waypoint++;
                    if (index_current_waypoint != waypointList.Count)
                        current_waypoint = waypointList[index_current_waypoint];
                    else
                    {
                        // Passing the last point ends the route. The unit is removed and the
                        // headquarters takes damage.
                        StartCoroutine(DamageHeadquarters());
                        yield break;
                    }
                }
                RotationToTarget(transform, current_waypoint);
            }
            else
                StartCoroutine(DamageHeadquarters());
            yield return new WaitForSeconds(0.001f);
        }
    }

    private IEnumerator DamageHeadquarters()
    {
        // This override also adds cost_destroy gold. Destroy is deferred, so the headquarters
        // damage below still runs.
        DestroyThisUnit();
        HeadquatersAI ai_hq = headquaters.GetComponent<HeadquatersAI>();
        ai_hq.SetDamage(damage_to_hq);
        yield return new WaitForSeconds(Time.fixedDeltaTime);
    }
}
