namespace Belsavel.CellBoard.NPCs
{
    /// <summary>
    /// The kind of a waypoint. The code names no kinds of its own: waypoints and the states that
    /// look for them are given their kind in the inspector, and it only groups waypoints. The two
    /// kinds here are the ends of the walk that the board's citizens take to and fro.
    /// </summary>
    public enum NPCWaypointType
    {
        Start,
        End
    }
}
