/*
 * Shows one prefab at a time for a named state. ShowCTAForState looks up the prefab name in the
 * CTAInfo singleton, and a PrefabLoader loads it asynchronously. The load callback then places the
 * result under a child named CTAContainer, or under this transform. A static flag and two static
 * events let DisableCTAs and EnableCTAs hide or show the objects on every subscribed instance at
 * once. Each instance subscribes in Awake and unsubscribes in OnDestroy.
 */
using System;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard
{
	public class CTABehaviour : MonoBehaviour 
	{
		public const string kCTAContainerName = "CTAContainer";

		protected GameObject _ctaObject;
		string _currentCTAState;
		string _prefabName;
        PrefabLoader _instantiator = null;

        /// <summary>
        /// Shared by all instances. It is checked before a load starts and again in the load
        /// callback, because CTAs can be disabled while a load is pending.
        /// </summary>
        static bool _disabled;
        /// <summary>
        /// Starting with an empty delegate lets these events be raised with no subscribers without
        /// throwing.
        /// </summary>
        public static event Action CTAsDisabled = () => {};
        public static event Action CTAsEnabled = () => {};

        public static void DisableCTAs()
        {
            _disabled = true;
            CTAsDisabled();
        }

        public static void EnableCTAs()
        {
            _disabled = false;
            CTAsEnabled();
        }

		void Awake() 
		{
            CTAsEnabled += HandleCTAsEnabled;
            CTAsDisabled += HandleCTAsDisabled;
		}

        void OnDestroy()
        {
            CTAsEnabled -= HandleCTAsEnabled;
            CTAsDisabled -= HandleCTAsDisabled;

            Destroy(_ctaObject);
        }

        void HandleCTAsDisabled()
        {
            if (_ctaObject == null)
            {
                return;
            }
            _ctaObject.SetActive(false);
        }

        void HandleCTAsEnabled()
        {
            if (_ctaObject == null)
            {
                // No object exists if the state was set while CTAs were disabled, so the
                // remembered state is loaded now.
                ShowCTAForState(_currentCTAState);
                return;
            }
            _ctaObject.SetActive(true);
        }

		public void ShowCTAForState(string stateName) 
		{
			// delete existing object
			if (!string.IsNullOrEmpty(_currentCTAState) && _ctaObject != null)
			{
				Destroy(_ctaObject);
				_ctaObject = null;
            }
            if(_instantiator != null)
            {
                // Stops any coroutine still running on the loader from an earlier request before
                // the new state is stored.
                _instantiator.StopAllCoroutines();
            }
			_currentCTAState = stateName;

			if (_disabled) {
				return;
			}
			if (!string.IsNullOrEmpty(_currentCTAState)) {
				// find which prefab we should show
				_prefabName = Singleton<CTAInfo>.Instance.PrefabNameForState(_currentCTAState);

				// nothing more to do
				if (_prefabName == null)
				{
					return;
				}
				ConstructGameObject();
			} 
		}

		public virtual void SetUpCTAGameObject(GameObject ctaObject) 
		{
			_ctaObject = ctaObject;
			// if the transform has a container, add the _ctaObject into it
			// otherwise, add the object to this transform
			var container = transform.Find(kCTAContainerName);
			if (container != null)
			{
				_ctaObject.transform.parent = container;
			}
			else
			{
				_ctaObject.transform.parent = transform;
			}
		}

		public void HideCTA() 
		{
			_currentCTAState = null;
			_prefabName = null;
            Destroy(_ctaObject);
			_ctaObject = null;
		}
        
		void ConstructGameObject()
        {
            _instantiator = gameObject.GetOrAddComponent<PrefabLoader>();
            _instantiator.InstantiateObject(_prefabName,
            (GameObject newObject) =>
            {
                if(!_disabled)
                {
					SetUpCTAGameObject(newObject);
                }
                else
                {
                    // If CTAs were disabled during the load, the state is cleared as well, so a
                    // later EnableCTAs has nothing to reload.
                    HideCTA();
                    Destroy(newObject);
                }
                // The loader is removed after each load, and the next ConstructGameObject adds it
                // again.
                Destroy(_instantiator);
                _instantiator = null;
            });
        }

	}
}
