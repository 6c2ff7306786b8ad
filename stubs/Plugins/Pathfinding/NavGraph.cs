// Stand-in for the A* Pathfinding Project's NavGraph: only the base class of GridGraph is used
// (CellBoard/BoardPathfinder.cs casts AstarPath.graphs entries to GridGraph).
namespace Pathfinding
{
	public class NavGraph
	{
	}
}
