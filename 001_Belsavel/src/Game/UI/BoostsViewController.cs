using System;
using System.Collections.Generic;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Game.UI
{
    /// <summary>
    /// The row of boosts in boostsHolder, one boost view per item id. Selecting a boost that the
    /// player has none of opens its purchase view. Cleanup removes the views.
    /// </summary>
    public class BoostsViewController : IBoostsViewController
    {
        public GameObject boostsHolder;
        public string boostPurchaseViewPrefabName;
        public string boostViewPrefabName;
        public List<int> itemIds;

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
            for (int i = 0; i < itemIds.Count; i++)
            {
                int index = i;
                PrefabLoader.InstantiateOnObject(boostsHolder, boostViewPrefabName, (GameObject loadedObject) => {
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
            _selectedIndex = (_selectedIndex == index) ? -1 : index;
            if (_selectedIndex >= 0 && GetBoostAmountForBoost(index) == 0)
            {
                ShowPurchaseView(index);
            }
            RefreshViews();
        }

        public void PurchasePreGameBoost(int index, int quantity)
        {
            if (Singleton<BoostController>.Instance.PurchasePreGameBoost(GetBoost(index), quantity))
            {
                ClosePurchaseView();
            }
        }

        public void PurchaseBoost(int index, int quantity)
        {
            if (Singleton<BoostController>.Instance.PurchaseBoost(GetBoost(index), quantity))
            {
                ClosePurchaseView();
            }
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
