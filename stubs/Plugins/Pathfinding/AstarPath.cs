// Stand-in for the A* Pathfinding Project (3.x-era API) as CellBoard/BoardPathfinder.cs uses it: the
// component that owns the graphs. It keeps the settings it is given; Scan does no grid work, and a
// safe update runs at once, since no path thread is ever busy here.
using System;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	public AstarData astarData = new AstarData();
	public PathLog logPathResults;
	public ThreadCount threadCount;
	public float maxFrameTime;
	public float maxNearestNodeDistance;

	public NavGraph[] graphs {
		get { return astarData.graphs; }
	}

	private void Awake() {
		active = this;
	}

	private void OnDestroy() {
		if (active == this) {
			active = null;
		}
	}

	public void Scan() {
	}

	public static void RegisterSafeUpdate(Action callback) {
		if (callback != null) {
			callback();
		}
	}
}
