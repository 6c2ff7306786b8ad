/*
 * Drives a craft cell's own animator from its models. Awake finds the cell, loads the craft,
 * harvest and collect models, which subclasses can replace, and then builds the state machine.
 * Each public action asks its model first. Only on success does it push the matching CraftId,
 * SecondaryItemId or CraftMaturityReached values to the animator. The Is... queries compare the
 * current layer-0 state with four hashed state paths, and state behaviours reach this component
 * through a back-reference set during setup.
 */
using UnityEngine;
using Belsavel.Crafting;
using Belsavel.CellBoard;
using Belsavel.InputHandling;
using Belsavel.Core;

namespace Belsavel.Crafting
{
	[RequireComponent(typeof(Cell))]
	[RequireComponent(typeof(TappableObject))]
	[ShouldAttachWhileBuilding(false)]
	public class CraftCellBehaviour : MonoBehaviour 
	{
		/// <summary>
		/// Layer read by IsCurrentState; the hashes below are full paths in that layer.
		/// </summary>
		protected const int kCraftStateLayer = 0; // layer specific to craft cell state machine
		
		protected static int kIdleState = Animator.StringToHash("Base Layer.Idle");
		protected static int kCraftingState = Animator.StringToHash("Base Layer.Crafting");
		protected static int kReadyToHarvestState = Animator.StringToHash("Base Layer.ReadyToHarvest");
		protected static int kReadyToCollectState = Animator.StringToHash("Base Layer.ReadyToCollect");

		public Cell Cell { get; protected set; }
		protected ICellMessage CellMessage { get; set; }
		protected ICraftModel CraftModel { get; set; }
		protected IHarvestCraftModel HarvestModel { get; set; }
		protected ICollectCraftModel CollectModel { get; set; }

		protected Animator _animator;

		/// <summary>
		/// Starts as an empty delegate so invoking it needs no null check; the ready states add and
		/// remove their handlers on enter and exit.
		/// </summary>
		public System.Action OnSelected = () => {};

		protected virtual string AnimatorControllerName { get { return "CraftStateMachine"; }}
		
		/// <summary>
		/// Order matters: CellMessage and the models must exist before SetupStateMachine reads
		/// craftId, SecondaryItemId and fertilization from the cell.
		/// </summary>
		protected virtual void Awake() {
			Cell = gameObject.GetRequiredComponent<Cell>();
			var cellId = Cell.CellId;
			CellMessage = SharedBoard.Instance.GetCellById(cellId);
			CraftModel = LoadCraftModel(cellId);
			HarvestModel = LoadHarvestCraftModel(cellId);
			CollectModel = LoadCollectCraftModel(cellId);
			
			SetupStateMachine();
		}

		void OnDestroy() {
			CleanupStateMachine();
		}

		protected virtual ICraftModel LoadCraftModel(ulong cellId) {
			return new CraftModel(cellId);
		}

		protected virtual IHarvestCraftModel LoadHarvestCraftModel(ulong cellId) {
			return new HarvestCraftModel(cellId);
		}

		protected virtual ICollectCraftModel LoadCollectCraftModel(ulong cellId) {
			return new CollectCraftModel(cellId);
		}

		protected virtual void SetupStateMachine() {
			_animator = gameObject.GetOrAddComponent<Animator>();
			
			// We'll use the the same state machine controller for all craft cells, but we need our _animator var to
			// be tied to its own instance - if we share the animation controller among all cells, any instance-specific
			// actions will change for every cell that is controlled with it. Thus: instantiate
			// For a more detailed explanation see this link: http://forum.unity3d.com/threads/two-similar-scripted-objects-but-only-one-works.164765/
			
			_animator.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>(AnimatorControllerName));
			
			// Every CraftStateMachineBehaviour in the copied controller gets this component as its
			// back-reference; their callbacks and their Cell property dereference it.
			var craftBehaviours = _animator.GetBehaviours<CraftStateMachineBehaviour>();
			foreach (CraftStateMachineBehaviour behaviour in craftBehaviours) {
				behaviour.CraftCellBehaviour = this;
			}

			// Seeds the parameters from the stored cell data so the animator reflects the cell's
			// current craft, secondary item and maturity.
			_animator.SetInteger("CraftId", CellMessage.BaseCell.craftId);
			_animator.SetInteger("SecondaryItemId", SecondaryItemId);
			_animator.SetBool("CraftMaturityReached", CellMessage.BaseCell.IsFertilized);
		}
		
		private void CleanupStateMachine() {
			gameObject.RemoveComponent<Animator>();
		}

		/// <summary>
		/// Forwards the end of a tap to OnSelected, where the ready states have attached their
		/// handlers.
		/// </summary>
		void OnObjectTapEnded(TappableObject tappableObject) {
			OnSelected();
		}

		public bool IsCurrentState(int stateHash) {
			return _animator.GetCurrentAnimatorStateInfo(kCraftStateLayer).fullPathHash == stateHash;
		}

		public bool IsIdle() {
			return IsCurrentState(kIdleState);
		}

		public bool IsCrafting() {
			return IsCurrentState(kCraftingState);
		}

		public bool IsReadyToCollect() {
			return IsCurrentState(kReadyToCollectState);
		}

		public bool IsReadyToHarvest() {
			return IsCurrentState(kReadyToHarvestState);
		}
		
		/// <summary>
		/// Returns false without touching the animator when the cell is missing or the model
		/// refuses the craft.
		/// </summary>
		public virtual bool StartCraft(int craftId) {
			if (Cell == null) {
				return false;
			}
			
			if (!CraftModel.StartCraft(craftId)) {
				return false;
			}

			_animator.SetInteger("CraftId", craftId);
			
			return true;
		}

		public virtual bool Fertilize() {
			if (!CraftModel.Fertilize()) {
				return false;
			}
			
			_animator.SetBool("CraftMaturityReached", true);

			return true;
		}

		public long CraftTimeRemaining {
			get {
				return CraftModel.CraftTimeRemaining;
			}
		}

		public long CraftTimeElapsed {
			get {
				return CraftModel.CraftTimeElapsed;
			}
		}

		public long CraftMaturity {
			get {
				return CraftModel.CraftMaturity;
			}
		}

		public int FertilizeCost {
			get {
				return CraftModel.FertilizeCost;
			}
		}

		/// <summary>
		/// Falls back to 0 when no cell message was found.
		/// </summary>
		public int SecondaryItemId {
			get {
				if (CellMessage == null) {
					return 0;
				}

				return CellMessage.BaseCell.secondaryItemId;
			}
		}

		/// <summary>
		/// After a successful harvest, the secondary item id is read again from the cell and
		/// CraftId goes back to 0.
		/// </summary>
		public virtual bool HarvestCraft() {
			if (!HarvestModel.HarvestCraft()) {
				return false;
			}
			
			_animator.SetInteger("SecondaryItemId", SecondaryItemId);
			_animator.SetInteger("CraftId", 0);
			return true;
		}
		
		/// <summary>
		/// Clearing SecondaryItemId and maturity returns both parameters to their no-craft values.
		/// </summary>
		public virtual bool CollectCraft() {
			if (!CollectModel.CollectCraft()) {
				return false;
			}
			
			_animator.SetInteger("SecondaryItemId", 0);
			_animator.SetBool("CraftMaturityReached", false);
			return true;
		}
	}
}
