// Stand-in for the A* Pathfinding Project's Seeker, as CellBoard/PathfindingAgent.cs uses it: StartPath
// finds a straight-line path from start to end (no grid search) and calls back at once, after which
// IsDone is true.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public class Seeker : MonoBehaviour
	{
		private bool _done = true;

		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback) {
			_done = false;
			Path path = new Path();
			path.vectorPath = new List<Vector3> { start, end };
			_done = true;
			if (callback != null) {
				callback(path);
			}
			return path;
		}

		public bool IsDone() {
			return _done;
		}
	}
}
