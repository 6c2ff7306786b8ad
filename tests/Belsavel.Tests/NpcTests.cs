using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard.NPCs;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>
	/// J26: the board's citizens (the server stand-in's "Board" citizens) walk between the board's
	/// waypoints, led by their animator states through the NPC's path request and navigation handler.
	/// </summary>
	[Collection("Game")]
	public class NpcTests
	{
		[Fact]
		public void CitizenWalksFromStartWaypointToEndAndBack()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<Citizen>() != null, 10));
				Citizen citizen = Object.FindObjectOfType<Citizen>();
NPCWaypoint start = NPCWaypointManager.GetWaypointsOfType(NPCWaypointType.Start).Single();
				NPCWaypoint end = NPCWaypointManager.GetWaypointsOfType(NPCWaypointType.End).Single();
				var arrivals = new List<NPCWaypoint>();
				end.OnNPCArrivedToWaypoint += (waypoint, npc) => arrivals.Add(waypoint);
				start.OnNPCArrivedToWaypoint += (waypoint, npc) => arrivals.Add(waypoint);

				Assert.True(PlayerLoop.RunUntil(() => arrivals.Count > 0 && arrivals.Last() == end, 10));
				Assert.True(Vector3.Distance(end.transform.position, citizen.transform.position) < 0.001f);

				// It walks back along the path (no jump), standing at no waypoint on the way.
				Assert.True(PlayerLoop.RunUntil(() => citizen.transform.position.z > 1 && citizen.transform.position.z < 4, 10));
				Assert.Null(citizen.CurrentWaypoint);
				Assert.True(PlayerLoop.RunUntil(() => arrivals.Last() == start, 10));
				Assert.True(Vector3.Distance(start.transform.position, citizen.transform.position) < 0.001f);
			}
		}

		/// <summary>
		/// A disabled waypoint drops out of the pool: with no End to reach, the citizen's request
		/// fails (the NoPathToDestination trigger) and it keeps standing at its current waypoint.
		/// </summary>
		[Fact]
		public void CitizenWithNoWaypointToReachStaysAtItsWaypoint()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				NPCWaypoint start = NPCWaypointManager.GetWaypointsOfType(NPCWaypointType.Start).Single();
				NPCWaypoint end = NPCWaypointManager.GetWaypointsOfType(NPCWaypointType.End).Single();
				NPCWaypointManager.DisableWaypoint(end);
				try {
					Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<Citizen>() != null && Object.FindObjectOfType<Citizen>().CurrentWaypoint == start, 10));
					Citizen citizen = Object.FindObjectOfType<Citizen>();
					PlayerLoop.RunSeconds(3);

					Assert.True(citizen.GetComponent<Animator>().IsTriggerSet(NPCNavigationListenerStateMachineBehaviour.kNoPathToDestinationParameter));
					Assert.Same(start, citizen.CurrentWaypoint);
					Assert.True(Vector3.Distance(start.transform.position, citizen.transform.position) < 0.001f);
				}
				finally {
					NPCWaypointManager.EnableWaypoint(end);
				}
			}
		}
	}
}
