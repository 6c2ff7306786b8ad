// Stand-in for the A* Pathfinding Project's Path, as CellBoard/PathfindingAgent.cs reads it: the error flag
// and the list of points to walk; plus the delegate type of Seeker.StartPath's callback.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public bool error;
		public List<Vector3> vectorPath = new List<Vector3>();
	}
}
