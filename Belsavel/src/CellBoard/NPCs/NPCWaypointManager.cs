/*
 * Keeps one static set of waypoints per type and answers queries over it. Enabling a waypoint is
 * the same as registering it, and disabling is the same as unregistering, so a disabled waypoint
 * is simply absent from every query. Each entry is keyed by the waypoint's type at the moment of
 * the call.
 */
using UnityEngine;
using Belsavel.Core;
using System.Collections.Generic;
using System.Linq;


namespace Belsavel.CellBoard.NPCs
{
    // to manage and query the NPC Waypoints (see NPCWaypoint.cs)
    public static class NPCWaypointManager
    {
        /// <summary>
        /// HashSets make a repeated registration do nothing, and a set emptied by removals stays in
        /// the dictionary as a key.
        /// </summary>
        static Dictionary<NPCWaypointType, HashSet<NPCWaypoint>> _waypoints = new Dictionary<NPCWaypointType, HashSet<NPCWaypoint>>();

        public static void RegisterWaypoint(NPCWaypoint waypoint)
        {
            if(!_waypoints.ContainsKey(waypoint.waypointType))
            {
                _waypoints.Add(waypoint.waypointType, new HashSet<NPCWaypoint>());
            }

            _waypoints[waypoint.waypointType].Add(waypoint);
        }

        public static void UnregisterWaypoint(NPCWaypoint waypoint)
        {
            // Looks the waypoint up under its current waypointType. If the type changed after
            // registration, the old entry is not found and stays in place.
            if(!_waypoints.ContainsKey(waypoint.waypointType))
            {
                return;
            }

            _waypoints[waypoint.waypointType].Remove(waypoint);
        }

        public static void EnableWaypoint(NPCWaypoint waypoint)
        {
            RegisterWaypoint(waypoint);
        }

        public static void DisableWaypoint(NPCWaypoint waypoint)
        {
            UnregisterWaypoint(waypoint);
        }

        public static bool IsWaypointEnabled(NPCWaypoint waypoint)
        {
            return _waypoints.ContainsKey(waypoint.waypointType)
                && _waypoints[waypoint.waypointType].Contains(waypoint);
        }

        public static NPCWaypoint GetAnyWaypointOfType(NPCWaypointType type)
        {
            return GetWaypointsOfType(type).Random();
        }

        public static NPCWaypoint GetClosestWaypointOfType(NPCWaypointType type, Vector3 fromPosition)
        {
            // Returns null when no waypoint of the type is registered.
            return GetWaypointsOfTypeSortedByDistance(type, fromPosition).FirstOrDefault();
        }

        public static NPCWaypoint[] GetWaypointsOfType(NPCWaypointType type)
        {
            // Returns a copy of the set, so callers can change the array without touching the
            // registry; an unknown type gives an empty array.
            if(!_waypoints.ContainsKey(type))
            {
                return new NPCWaypoint[0];
            }

            return _waypoints[type].ToArray();
        }

        public static NPCWaypoint[] GetWaypointsOfTypeSortedByDistance(NPCWaypointType type, Vector3 fromPosition)
        {
            if(!_waypoints.ContainsKey(type))
            {
                return new NPCWaypoint[0];
            }

            // Computes each distance once and then sorts in ascending order. OrderBy is stable, so
            // waypoints at equal distances keep the set's enumeration order.
            var sortedWaypoints = _waypoints[type].Select(wp => new { wp, distance = Vector3.Distance(wp.transform.position, fromPosition) })
                                     .OrderBy(a => a.distance)
                                     .Select(a => a.wp);

            return sortedWaypoints.ToArray();
        }
    }
}
