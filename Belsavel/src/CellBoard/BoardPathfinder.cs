/*
 * Keeps a single A* grid graph matched to the board, so agents can path around cells. At awake it
 * creates the AstarPath component and a four-neighbour grid graph without corner cutting. It then
 * subscribes to board events: the initial cell load and new expansions resize the graph to the
 * board's bounding rectangle and rescan it, while a cell being added, removed or moved only
 * triggers a rescan.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard
{
	public class BoardPathfinder : BoardFeature {
		private AstarPath				_pathfinder;
		private GridGraph				_graph;
		
		/// <summary>
		/// Copied into the graph only at awake, so edits made during play would not reach it.
		/// </summary>
		[SerializeField]
		[DisableInspectorOnPlay]
		private float                   maxClimb = 0.4f;

		public SharedBoard Model {
			get {
				return Singleton<SharedBoard>.Instance;
			}
		}

		protected override void HandleAwake(){
			_pathfinder = gameObject.AddComponent<AstarPath>();
			_pathfinder.astarData.AddGraph(typeof(GridGraph));
			
			_graph = (GridGraph) _pathfinder.graphs.GetFirst();
			_pathfinder.logPathResults = PathLog.OnlyErrors;
			_pathfinder.threadCount = ThreadCount.Four;
			_pathfinder.maxFrameTime = 10f;
			_pathfinder.maxNearestNodeDistance = 0.5f;

			_graph.cutCorners = false;
			_graph.neighbours = NumNeighbours.Four;
			_graph.collision.type = ColliderType.Sphere;
			_graph.maxClimb = maxClimb;
			
			BoardManager.OnInitialCellsAddedToBoard += HandleOnInitialCellsAddedToBoard;
			BoardManager.OnCellAddedToBoard += HandleOnCellAddedToBoard;
			BoardManager.OnCellRemovedFromBoard += HandleOnCellRemovedFromBoard;
			BoardExpansionFeatureModel.OnExpansionAdded += HandleOnExpansionAdded;

			BoardManager.OnCellTransformChanged += HandleOnCellTransformChanged;
		}

		protected override void HandleOnDestroy() {
			BoardManager.OnInitialCellsAddedToBoard -= HandleOnInitialCellsAddedToBoard;
			BoardManager.OnCellAddedToBoard -= HandleOnCellAddedToBoard;
			BoardManager.OnCellRemovedFromBoard -= HandleOnCellRemovedFromBoard;
			BoardExpansionFeatureModel.OnExpansionAdded -= HandleOnExpansionAdded;
			BoardManager.OnCellTransformChanged -= HandleOnCellTransformChanged;
		}

		/// <summary>
		/// The board rect's y axis maps to world Z, and the centre is shifted half a unit back on X
		/// and Z. A rect spanning 0..20 by 0..10 gives centre (9.5, 0, 4.5) and, with node size 1,
		/// a 20 by 10 graph.
		/// </summary>
		protected void RecalculateGraphDimensions () {
			Rect boundingRect = Model.BoundingRect;
			Vector2 boundsCenter = boundingRect.center;
			Vector3 offset = new Vector3(-0.5f, 0f, -0.5f);
			_graph.center = new Vector3(boundsCenter.x, 0f, boundsCenter.y) + offset;
			_graph.unclampedSize = new Vector2(boundingRect.width, boundingRect.height) * _graph.nodeSize;
		}

		/// <summary>
		/// Nothing to reload here: the graph is kept current by the board events subscribed at
		/// awake.
		/// </summary>
		protected override void ReloadData() {
		}

		private void HandleOnInitialCellsAddedToBoard(List<Cell> cells) {
			ResetGraphDimensions();
		}

		private void HandleOnCellAddedToBoard(Cell cell) {
			RescanGraph();
		}

		private void HandleOnCellRemovedFromBoard(Cell cell) {
			RescanGraph();
		}

		private void HandleOnCellTransformChanged(Cell cell) {
			RescanGraph();
		}
		
		private void HandleOnExpansionAdded (int expansionId)
		{
			ResetGraphDimensions();
		}

		/// <summary>
		/// The scan is queued through AstarPath.RegisterSafeUpdate, so it runs at a point where
		/// graph updates are allowed.
		/// </summary>
		protected void RescanGraph () {
			AstarPath.RegisterSafeUpdate(() => {
				AstarPath.active.Scan();
			});
		}

		/// <summary>
		/// Dimensions are set before the scan so that the scan covers the new bounds.
		/// </summary>
		protected void ResetGraphDimensions () {
			RecalculateGraphDimensions();
			RescanGraph();
		}
	}
}
