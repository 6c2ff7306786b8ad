// Stand-in for the A* Pathfinding Project's AstarData, as CellBoard/BoardPathfinder.cs uses it: the list of
// graphs, to which AddGraph(Type) appends a new graph of that type.
using System;

namespace Pathfinding
{
	public class AstarData
	{
		public NavGraph[] graphs = new NavGraph[0];

		public NavGraph AddGraph(Type type) {
			NavGraph graph = (NavGraph) Activator.CreateInstance(type);
			NavGraph[] grown = new NavGraph[graphs.Length + 1];
			graphs.CopyTo(grown, 0);
			grown[graphs.Length] = graph;
			graphs = grown;
			return graph;
		}
	}
}
