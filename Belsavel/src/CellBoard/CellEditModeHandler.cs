/*
 * Moves an editable item into an edit mode and back out of it. Edit mode starts in one of two
 * ways: a tap-and-hold in LocalBoardMode that lasts 650 ms, or a tap handled by
 * BoardDesignModeHandler. Both paths call EnterEditMode, which adds the lift and pulse effects,
 * enables EditableItemEditMode and creates a SelectionDisabler. When CellLiftEffect finishes, it
 * sends OnCellLiftFinished to this object, which leads to HandleOnCellEditModeEntered. That method
 * adds rotate and drag support and subscribes to the mode's leave events. On will-leave, those
 * pieces are torn down; on did-leave, the handler unsubscribes and commits the item's position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Belsavel.Core;
using Belsavel.InputHandling;
using Belsavel.GameModes;
using System.Collections;

namespace Belsavel.CellBoard
{
    [ShouldAttachWhileBuilding(true)]
    public class CellEditModeHandler : MonoBehaviour, ISelectionMode, IBeginDragHandler
    {
        /// <summary>
        /// The hold must last this long in real time before the lift starts; CheckForSuccessfulLift
        /// checks the elapsed time against this value.
        /// </summary>
        private const int kTapAndHoldLiftDelayMs = 650;
        private const float kLiftProgressInterval = 0.01f;
        private const string kLiftArrowPrefab = "ItemHoldEditModeView";

        private TapOutsideObjectToExitGameMode _tapOutsideToExitGameMode;
        private IEditableItem _item;
        protected SelectionDisabler _selectionDisabler;

        private GameObject _arrowUIObject;

        public virtual string SelectionMode
        {
            get { return "CellEditMode"; }
        }

        private void Awake() 
        {
            // The tap-outside component is set to exit EditableItemEditMode and stays disabled
            // until HandleOnCellEditModeEntered decides whether it applies.
            _tapOutsideToExitGameMode = gameObject.GetOrAddComponent<TapOutsideObjectToExitGameMode>();
            _tapOutsideToExitGameMode.gameMode = new TypeReferences.ClassTypeReference(typeof(EditableItemEditMode));
            _tapOutsideToExitGameMode.enabled = false;
            _tapOutsideToExitGameMode.ignoreTags = new string[]{"EditMenu"};
            _item = gameObject.GetComponent<IEditableItem>();
            // Ensures that the board design tap path exists on every object that has this handler.
            gameObject.GetOrAddComponent<BoardDesignModeHandler>();
        }

        private void OnDestroy()
        {
            // The leave events are static, so a destroyed handler has to be removed from them
            // here. Otherwise the events would keep calling into it.
            EditableItemEditMode.OnCellEditModeWillLeave -= HandleOnCellEditModeWillLeave;
            EditableItemEditMode.OnCellEditModeDidLeave -= HandleOnCellEditModeDidLeave;
        }

        public virtual void EnterEditMode()
        {
            gameObject.GetOrAddComponent<CellLiftEffect>();
            gameObject.GetOrAddComponent<CellPulseEffect>();
            Singleton<GameModeManager>.Instance.EnableGameMode(typeof(EditableItemEditMode));
            // Stays non-null from entry until will-leave. While it exists,
            // CellEditModeOnObjectTapEnded ignores taps.
            _selectionDisabler = new SelectionDisabler(this);
        }

        void OnCellLiftFinished()
        {
            HandleOnCellEditModeEntered();
        }

        public void HandleOnCellEditModeEntered()
        {
            // Runs only after the lift has finished. Leave events raised before that point are not
            // handled by this object, because it is not yet subscribed.
            gameObject.GetOrAddComponent<RotatableCell>();
            
            var draggableObject = gameObject.GetOrAddComponent<DraggableObjectAlongPlane>();
            draggableObject.dragAlongLayerMask = LayerMaskExtensions.NamesToMask (DragAlongLayerMaskNames);
            
            // For an item not yet placed in the world, tapping outside does not leave the mode.
            // The confirm and cancel buttons handle that case.
            _tapOutsideToExitGameMode.enabled = _item.IsPlacedInWorld();
            
            EditableItemEditMode.OnCellEditModeWillLeave += HandleOnCellEditModeWillLeave;
            EditableItemEditMode.OnCellEditModeDidLeave += HandleOnCellEditModeDidLeave;
            
            gameObject.SendMessage("DidEnterCellEditMode", SendMessageOptions.DontRequireReceiver);
        }

        void HandleOnCellEditModeWillLeave()
        {            
            // Removing the lift effect runs its OnDestroy, which sets the object back down to its
            // base height.
            gameObject.RemoveComponent<CellLiftEffect>();
            gameObject.RemoveComponent<CellPulseEffect>();
            gameObject.RemoveComponent<RotatableCell>();
            gameObject.RemoveComponent<DraggableObjectAlongPlane>();
            
            if (_selectionDisabler != null)
            {
                _selectionDisabler.Dispose ();
                _selectionDisabler = null;
            }
            
            _tapOutsideToExitGameMode.enabled = false;
            
            gameObject.SendMessage("WillLeaveCellEditMode", SendMessageOptions.DontRequireReceiver);
        }

        void HandleOnCellEditModeDidLeave()
        {
            // Unsubscribing here means that later edit modes for other items do not call back into
            // this object.
            EditableItemEditMode.OnCellEditModeWillLeave -= HandleOnCellEditModeWillLeave;
            EditableItemEditMode.OnCellEditModeDidLeave -= HandleOnCellEditModeDidLeave;
            
            _item.CommitPosition();
            
            gameObject.SendMessage("DidLeaveCellEditMode", SendMessageOptions.DontRequireReceiver);
        }

        void CellEditModeOnObjectTapEnded(TappableObject tappableObject)
        {
            // Taps during edit mode are ignored. A tap after leaving re-enters edit mode: it
            // broadcasts CellReenterEditMode and disables whatever mode is current first.
            if(_selectionDisabler != null)
                return;
            Messenger.Broadcast (Messenger.MessageType.CellReenterEditMode);
            Singleton<GameModeManager>.Instance.DisableCurrentGameMode();
            EnterEditMode();
        }

        void OnObjectTapHoldStarted(TappableObject tappableObject)
        {
            if (GameMode.IsActive(typeof(LocalBoardMode)) == false)
            {
                return;
            }
            
            ShowLiftArrow(() =>
            {
                EnterEditMode();
            });
        }

        void OnObjectTapHoldEnded(TappableObject tappableObject)
        {
            // Releasing the hold before the delay ends stops the timing coroutine, so edit mode is
            // not entered. This is the only coroutine this component starts.
            StopAllCoroutines();
            RemoveLiftArrow();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // A drag that begins during the hold cancels the pending lift in the same way a
            // release does.
            StopAllCoroutines();
            RemoveLiftArrow();
        }

        private void ShowLiftArrow(System.Action callback)
        {
            PrefabLoader.InstantiateOnObject(gameObject, kLiftArrowPrefab, 
                                             (newObj) => { _arrowUIObject = newObj; });
            // judge time
            StartCoroutine(CheckForSuccessfulLift(callback));
        }

        /// <summary>
        /// Elapsed time comes from a Stopwatch rather than from counting waits. A wait of 0.01 s
        /// usually resumes on the next frame, so at 60 fps the loop checks about every 16.7 ms and
        /// calls back on the first check at or after 650 ms.
        /// </summary>
        IEnumerator CheckForSuccessfulLift(System.Action callback)
        {
            var liftWatch = new System.Diagnostics.Stopwatch();
            liftWatch.Start();
            while (liftWatch.ElapsedMilliseconds < kTapAndHoldLiftDelayMs)
            {
                // Just wait
                yield return new WaitForSeconds(kLiftProgressInterval);
            }
            callback();
            RemoveLiftArrow();
        }

        void RemoveLiftArrow()
        {
            if(_arrowUIObject!=null)
            {
                Destroy(_arrowUIObject);
                _arrowUIObject = null;
            }
        }
        
        /// <summary>
        /// The default is the Ground layer. HandleOnCellEditModeEntered turns these names into the
        /// drag component's layer mask.
        /// </summary>
        protected virtual string[] DragAlongLayerMaskNames { get { return new string[] {"Ground"}; } }

        #region Edit menu

        /// <summary>
        /// The edit menu's confirm button (the menu's view is not in the project): an item not yet
        /// in the world is added where it stands, then edit mode is left as a tap outside leaves
        /// it. Nothing happens where the item may not stand or the add is refused.
        /// </summary>
        public void OnConfirmButtonPressed()
        {
            if (!_item.IsItemPlacementValid()) { return; }
            if (!_item.IsPlacedInWorld() && !_item.AddItem()) { return; }
            LeaveEditMode();
        }

        /// <summary>
        /// The edit menu's cancel button: an item not yet in the world is removed, and edit mode left.
        /// </summary>
        public void OnCancelButtonPressed()
        {
            if (!_item.IsPlacedInWorld())
            {
                _item.RemoveItem();
            }
            LeaveEditMode();
        }

        /// <summary>
        /// The edit menu's store button: once the item is in storage, edit mode is left.
        /// </summary>
        public void OnStoreButtonPressed()
        {
            if (_item.CanStoreEditableItem() && _item.StoreEditableItem())
            {
                LeaveEditMode();
            }
        }

        /// <summary>
        /// The edit menu's sell button: the item is sold and edit mode left.
        /// </summary>
        public void OnSellButtonPressed()
        {
            if (!_item.CanSellEditableItem()) { return; }
            _item.SellEditableItem();
            LeaveEditMode();
        }

        /// <summary>
        /// In the frame of the action, while this handler still hears the mode's leave events.
        /// </summary>
        private void LeaveEditMode()
        {
            Singleton<GameModeManager>.Instance.DisableGameMode(typeof(EditableItemEditMode));
        }

        #endregion
    }
}
