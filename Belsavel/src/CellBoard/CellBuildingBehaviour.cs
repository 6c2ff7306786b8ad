/*
 * Runs the construction phase of a cell. On Awake it gets the cell, loads a building model for its
 * id, and gives the Animator a fresh copy of the building state machine, whose
 * CellBuildingStateMachineBehaviour states get a reference back to this component. On the item's
 * first load it sets the animator's timer flag from the model and, if building is already over,
 * refreshes the cell without resetting its position. Fertilizing asks the model to pay, then
 * finishes the timer the same way.
 */
using System;
using UnityEngine;
using Belsavel.Core;
using Belsavel.InputHandling;

namespace Belsavel.CellBoard
{
    [RequireComponent(typeof(Cell))]
    [RequireComponent(typeof(TappableObject))]
    public class CellBuildingBehaviour : MonoBehaviour
    {
        protected Cell _cell;
        protected ICellBuildingModel _cellBuildingModel;

        [SerializeField] protected Animator _animator;

        public System.Action OnSelected = delegate {};

        private void Awake()
        {
            // The Cell must already have its CellInfo and item when this component wakes, because
            // the cell id is read here.
            _cell = gameObject.GetRequiredComponent<Cell>();
            _cell.item.CellItemLoaded += OnCellItemLoaded;

            ulong cellId = _cell.CellId;

            _cellBuildingModel = LoadBuildingModel(cellId);

            // always instantiate a new cell building state machine in-case the one set in Unity has already finished previously.
            _animator = gameObject.GetOrAddComponent<Animator>();
            // The controller is loaded from Resources by AnimatorControllerName, so subclasses
            // pick the state machine by overriding that property.
            _animator.runtimeAnimatorController = Instantiate<RuntimeAnimatorController>(Resources.Load<RuntimeAnimatorController>(AnimatorControllerName));
            var animatorBehaviours = _animator.GetBehaviours<CellBuildingStateMachineBehaviour>();
            foreach (var behaviour in animatorBehaviours)
            {
                behaviour.BuildingBehaviour = this;    
            }
        }

        private void OnCellItemLoaded()
        {
            // Unsubscribes first, so this handler runs only for the first load.
            _cell.item.CellItemLoaded -= OnCellItemLoaded;

            if (CellBuildingModel.IsBuilding)
            {
                SetupBuildingState();
            }
            else
            {
                SetupFinishBuildingState();
                FinalizeBuilding();
            }

            // Set last, once the timer flag has been chosen.
            _animator.SetBool("BuildingLoadDone", true);
        }

        public ICellBuildingModel CellBuildingModel { get { return _cellBuildingModel; } }

        public string BuildingItemName { get { return CellBuildingModel.BuildingItemName; } }
        public string BuildingItemImageName { get { return CellBuildingModel.BuildingItemImageName; } }
        public long MatureTime { get { return CellBuildingModel.MatureTime; } }
        public long BuildStartTime { get { return CellBuildingModel.BuildStartTime; } }
        public long TimeLeft { get { return CellBuildingModel.TimeLeft; } }
        public long Maturity { get { return CellBuildingModel.Maturity; } }
        public long TimeElapsed { get { return CellBuildingModel.TimeElapsed; } }
        public int FertilizeCost { get { return CellBuildingModel.FertilizeCost; } }
        /// <summary>
        /// Returns false and changes nothing when the model refuses, for example when favor points
        /// can't cover the cost.
        /// </summary>
        public bool FertilizeBuilding()
        {
            var success = CellBuildingModel.FertilizeBuilding();
            if (!success) { return false; }

            FinishBuildingTimer();
            return true;
        }

        public virtual void FinishBuildingTimer()
        {
            SetupFinishBuildingState();
            FinalizeBuilding();
        }

        protected virtual CellBuildingModel LoadBuildingModel(ulong cellId)
        {
            return new CellBuildingModel(cellId);
        }

        protected virtual string AnimatorControllerName { get { return "CellBuildingStateMachine"; } }
        protected virtual void SetupBuildingState()
        {
            _animator.SetBool("BuildingTimerFinished", false);
        }

        protected virtual void SetupFinishBuildingState()
        {
            _animator.SetBool("BuildingTimerFinished", true);
        }

        protected void FinalizeBuilding()
        {
            // Keeps the current transform. The refresh also works out again which behaviours the
            // item attaches.
            _cell.RefreshCellItem(false);
        }

        private void CleanupStateMachine()
        {
            // remove animator component so item renders without any delay.
            gameObject.RemoveComponent<Animator>();
        }

        private void OnObjectTapEnded(TappableObject tappableObject)
        {
            OnSelected();
        }

    }
}
