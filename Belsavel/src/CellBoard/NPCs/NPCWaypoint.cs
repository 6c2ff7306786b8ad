/*
 * Unity component marking a point that NPCs can walk to, grouped by type in the static
 * NPCWaypointManager. Each instance registers itself in Awake and unregisters in OnDestroy, so its
 * type must be changed only while it is unregistered for lookups to find it under the right key.
 * The OnNPC methods raise matching public events, passing the waypoint and the NPC, so other
 * components can react to NPCs heading to, arriving at, abandoning or leaving the point.
 */
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.CellBoard.NPCs;

namespace Belsavel.CellBoard.NPCs
{
    [AddComponentMenu("")] // hide in menu
    public class NPCWaypoint : MonoBehaviour
    {
        public delegate void NPCCallback(NPCWaypoint sender, NPC npc);
        public const float kSphereRadius = 0.25f;   // radius for gizmo and hitbox to check for cell. Same for all waypoints

        public NPCWaypointType waypointType;

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check even when
        /// nothing has subscribed.
        /// </summary>
        public event NPCCallback OnNPCHeadingToWaypoint = delegate(NPCWaypoint a, NPC b) { };
        public event NPCCallback OnNPCArrivedToWaypoint = delegate(NPCWaypoint a, NPC b) { };
        public event NPCCallback OnNPCStoppedHeadingToWaypoint = delegate(NPCWaypoint a, NPC b) { };
        public event NPCCallback OnNPCLeftWaypoint = delegate(NPCWaypoint a, NPC b) { };


        public static NPCWaypoint MakeWaypointOfType(NPCWaypointType waypointType, string name)
        {
            // The shorter overloads default to the name "Waypoint" and no parent, which places the
            // object at the world origin.
            return NPCWaypoint.MakeWaypointOfType(waypointType, name, null);
        }

        public static NPCWaypoint MakeWaypointOfType(NPCWaypointType waypointType)
        {
            return NPCWaypoint.MakeWaypointOfType(waypointType, "Waypoint");
        }

        /// <summary>
        /// Creates a new GameObject at its parent's origin with identity rotation, adds a waypoint
        /// and registers it. Awake registers it under the default type first, so that entry is removed before the type is set.
        /// </summary>
        public static NPCWaypoint MakeWaypointOfType(NPCWaypointType waypointType, string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localPosition = Vector3.zero;

            NPCWaypoint waypoint = go.AddComponent<NPCWaypoint>();
            NPCWaypointManager.UnregisterWaypoint(waypoint);
            waypoint.waypointType = waypointType;

            NPCWaypointManager.RegisterWaypoint(waypoint);

            return waypoint;
        }

        void Awake()
        {
            NPCWaypointManager.RegisterWaypoint(this);
        }

        void OnDestroy()
        {
            NPCWaypointManager.UnregisterWaypoint(this);
        }

        public bool IsInsideCell()
        {
            // Only colliders on the cell layer count; any overlap within the sphere radius means
            // the waypoint sits inside a cell.
            Collider[] colliders = Physics.OverlapSphere(transform.position, kSphereRadius, LayerMaskExtensions.NamesToMask(new string[] { Cell.kCellLayerName }));
            return (colliders.Length > 0);
        }

        public void OnNPCHeadingToMe(NPC sender)
        {
            OnNPCHeadingToWaypoint(this, sender);
        }

        public void OnNPCArrivedToMe(NPC sender)
        {
            OnNPCArrivedToWaypoint(this, sender);
        }

        public void OnNPCStoppedHeadingToMe(NPC sender)
        {
            OnNPCStoppedHeadingToWaypoint(this, sender);
        }

        public void OnNPCLeftMe(NPC sender)
        {
            OnNPCLeftWaypoint(this, sender);
        }

        //
        // DEBUG
        //
        void OnDrawGizmosSelected()
        {
            bool enabled = NPCWaypointManager.IsWaypointEnabled(this);

            // Blue marks a waypoint that is registered with the manager, red one that has been
            // disabled or unregistered.
            Gizmos.color = enabled ? Color.blue : Color.red;
            Gizmos.DrawSphere(transform.position, NPCWaypoint.kSphereRadius);
        }
    }
}
