// Stand-in for the A* Pathfinding Project's GraphCollision: the collision settings of a GridGraph, of which
// CellBoard/BoardPathfinder.cs sets the collider type.
namespace Pathfinding
{
	public class GraphCollision
	{
		public ColliderType type = ColliderType.Capsule;
	}
}
