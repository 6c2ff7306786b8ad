// Stand-in for the A* Pathfinding Project's setting enums that CellBoard/BoardPathfinder.cs sets
// (PathLog.OnlyErrors, ThreadCount.Four, NumNeighbours.Four, ColliderType.Sphere).
namespace Pathfinding
{
	public enum PathLog { None, Normal, Heavy, InGame, OnlyErrors }

	public enum ThreadCount { None = 0, One = 1, Two = 2, Three = 3, Four = 4 }

	public enum NumNeighbours { Four, Eight, Six }

	public enum ColliderType { Sphere, Capsule, Ray }
}
