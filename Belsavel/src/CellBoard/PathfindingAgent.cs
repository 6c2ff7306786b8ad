/*
 * Wraps a Seeker to request paths from this object's position, reporting the waypoints or a
 * failure through callbacks.
 */
using Pathfinding;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard
{
	public class PathfindingAgent : MonoBehaviour
	{
		Seeker _seeker;

		void Awake() {
			_seeker = gameObject.GetOrAddComponent<Seeker>();
		}

		public void RequestPathToPosition(Vector3 destination, System.Action<Vector3[]> onPathCalculated, System.Action onPathNotFound)
		{
			// Vector3.Equals compares exactly, so only an identical position skips the search and
			// returns an empty path at once.
			if (destination.Equals(transform.position))
			{
				onPathCalculated(new Vector3[0]);
				return;
			}

			_seeker.StartPath(transform.position, destination, (path) =>
			{
				if (path.error)
				{
					onPathNotFound();
					return;
				}

				onPathCalculated(path.vectorPath.ToArray());
			});
		}

		public bool IsRequestingPath()
		{
			return !_seeker.IsDone();
		}
	}
}
