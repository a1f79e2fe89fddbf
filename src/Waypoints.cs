/*
 * Holds an inspector-assigned array of waypoint transforms, in array order.
 */
using UnityEngine;

public class Waypoints : MonoBehaviour {
    public Transform[] waypoints;
}
