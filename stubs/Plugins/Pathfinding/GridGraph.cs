// Stand-in for the A* Pathfinding Project's GridGraph, as CellBoard/BoardPathfinder.cs uses it: the grid
// settings it sets and reads, kept as plain values (nodeSize is one world unit per node).
using UnityEngine;

namespace Pathfinding
{
	public class GridGraph : NavGraph
	{
		public bool cutCorners = true;
		public NumNeighbours neighbours = NumNeighbours.Eight;
		public float maxClimb;
		public Vector3 center;
		public Vector2 unclampedSize;
		public float nodeSize = 1f;
		public GraphCollision collision = new GraphCollision();
	}
}
