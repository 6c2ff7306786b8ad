using System;
using System.Collections.Generic;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Game.UI
{
    /// <summary>
    /// The row of boosts in boostsHolder, one boost view per item id. Selecting a boost that the
    /// player has none of opens its purchase view. In a level, selecting a boost the player holds
    /// uses it: an instant one at once, a targeted one on the next tile touched. Cleanup removes
    /// the views.
    /// </summary>
    public class BoostsViewController : IBoostsViewController
    {
        public GameObject boostsHolder;
        public string boostPurchaseViewPrefabName;
        public string boostViewPrefabName;
        public List<int> itemIds;

        /// <summary>
        /// The bar of a level in play, as opposed to the start dialog's row.
        /// </summary>
        public bool inLevel;

        public Action OnBoostsUpdatedCallback;

        private List<GameObject> _views = new List<GameObject>();
        private GameObject _purchaseView;
        private int _selectedIndex = -1;

        public BoostsViewController()
        {
            OnBoostsUpdatedCallback = RefreshViews;
        }

        public static void Present(BoostsViewController controller)
        {
            controller.ShowViews();
        }

        private void ShowViews()
        {
            if (itemIds == null)
            {
                return;
            }
            if (inLevel)
            {
                TutorialAction.BoostUsedOnSlot += OnBoostUsedOnSlot;
            }
            for (int i = 0; i < itemIds.Count; i++)
            {
                int index = i;
                PrefabLoader.InstantiateOnObject(boostsHolder, boostViewPrefabName, (GameObject loadedObject) => {
                    // Named by its place in the row, as each is addressed.
                    loadedObject.name = boostViewPrefabName + index;
                    _views.Add(loadedObject);
                    IBoostView view = loadedObject.GetComponent<IBoostView>();
                    if (view != null)
                    {
                        view.Index = index;
                        view.Configure(this);
                    }
                });
            }
        }

        private void RefreshViews()
        {
            foreach (GameObject viewObject in _views)
            {
                IBoostView view = viewObject != null ? viewObject.GetComponent<IBoostView>() : null;
                if (view != null)
                {
                    view.Configure(this);
                }
            }
        }

        public void Cleanup()
        {
            TutorialAction.BoostUsedOnSlot -= OnBoostUsedOnSlot;
            // A boost left waiting for a tile is called off with its bar.
            if (inLevel && _selectedIndex >= 0)
            {
                Singleton<BoostController>.Instance.StageBoostPendingSelection(GetBoost(_selectedIndex));
                _selectedIndex = -1;
            }
            foreach (GameObject viewObject in _views)
            {
                if (viewObject != null)
                {
                    GameObject.Destroy(viewObject);
                }
            }
            _views.Clear();
            ClosePurchaseView();
        }

        public IBoost GetBoost(int index)
        {
            return Singleton<BoostController>.Instance.GetBoostForItemId(itemIds[index]);
        }

        public int GetBoostAmountForBoost(int index)
        {
            return Mathf.Max(0, Singleton<BoostController>.Instance.QuantityOfBoost(GetBoost(index)));
        }

        public int GetCurrentlySelectedBoostIndex()
        {
            return _selectedIndex;
        }

        /// <summary>
        /// Selecting the selected boost again deselects it.
        /// </summary>
        public void BoostSelected(int index)
        {
            ClosePurchaseView();
            if (inLevel)
            {
                SelectInLevel(index);
            }
            else
            {
                _selectedIndex = (_selectedIndex == index) ? -1 : index;
                if (_selectedIndex >= 0 && GetBoostAmountForBoost(index) == 0)
                {
                    ShowPurchaseView(index);
                }
            }
            RefreshViews();
        }

        /// <summary>
        /// In a level the selected boost is the targeted one waiting for a tile: it is called off
        /// before anything else is selected, and selecting it again ends there. A boost the player
        /// has none of opens its purchase view; an instant one held is used at once.
        /// </summary>
        private void SelectInLevel(int index)
        {
            int waitingIndex = _selectedIndex;
            if (waitingIndex >= 0)
            {
                Singleton<BoostController>.Instance.StageBoostPendingSelection(GetBoost(waitingIndex));
                _selectedIndex = -1;
            }
            if (waitingIndex == index)
            {
                return;
            }

            IBoost boost = GetBoost(index);
            if (GetBoostAmountForBoost(index) == 0)
            {
                ShowPurchaseView(index);
            }
            else if (boost.GetUseMethod() == UseMethod.UseMethodInstant)
            {
                boost.AttemptToUse();
            }
            else
            {
                Singleton<BoostController>.Instance.StageBoostPendingSelection(boost);
                _selectedIndex = index;
            }
        }

        public void PurchasePreGameBoost(int index, int quantity)
        {
            if (Singleton<BoostController>.Instance.PurchasePreGameBoost(GetBoost(index), quantity))
            {
                Purchased();
            }
        }

        public void PurchaseBoost(int index, int quantity)
        {
            if (Singleton<BoostController>.Instance.PurchaseBoost(GetBoost(index), quantity))
            {
                Purchased();
            }
        }

        /// <summary>
        /// The boost bought is held (or, instant in a level, used): its selection is over.
        /// </summary>
        private void Purchased()
        {
            ClosePurchaseView();
            _selectedIndex = -1;
            RefreshViews();
        }

        /// <summary>
        /// The targeted boost selected in the level was used on the tile touched.
        /// </summary>
        private void OnBoostUsedOnSlot(IBoost boost)
        {
            _selectedIndex = -1;
            RefreshViews();
        }

        public void ShowCurrencyStore()
        {
            new WorldMapViewController().ShowCurrencyStore();
        }

        private void ShowPurchaseView(int index)
        {
            ClosePurchaseView();
            PrefabLoader.InstantiateOnObject(boostsHolder, boostPurchaseViewPrefabName, (GameObject loadedObject) => {
                _purchaseView = loadedObject;
                IBoostPurchaseView view = loadedObject.GetComponent<IBoostPurchaseView>();
                if (view != null)
                {
                    view.Index = index;
                    view.Configure(new BoostViewConfig { controller = this, index = index, position = loadedObject.transform.localPosition });
                    view.StartUpdateCoroutine();
                }
            });
        }

        private void ClosePurchaseView()
        {
            if (_purchaseView != null)
            {
                GameObject.Destroy(_purchaseView);
                _purchaseView = null;
            }
        }
    }
}
