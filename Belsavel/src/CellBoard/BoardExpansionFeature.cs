/*
 * Shows a sign for every expansion the model reports as adjacent and unfinished, and rebuilds the
 * signs when the board context changes or an expansion finishes. The model type and sign behaviour
 * type are picked in the inspector. The model is created by reflection on first use and handed to
 * each sign together with this feature as listener, so start and finish requests come back here
 * and pass on to the model.
 */
using System;
using Belsavel.Core;
using Belsavel.Expansion;
using UnityEngine;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Base class for expansion features. Specialize this class for your board, overriding key methods like
    /// request and responses to allow for starting and finishing
    /// </summary>
    public class BoardExpansionFeature : BoardFeature, IExpansionFeatureListener
    {
        #region Constructors and Monobehaviors

        /// <summary>
        /// Activator.CreateInstance needs the chosen type to have a public parameterless
        /// constructor; the instance is created once and reused.
        /// </summary>
        protected virtual BoardExpansionFeatureModel Model
        {
            get
            {
                if (_cachedModel == null)
                {
                    _cachedModel = (BoardExpansionFeatureModel)Activator.CreateInstance(featureModelType.Type);
                }
                return _cachedModel;
            }
        }

        protected override void HandleAwake()
        {
            // Without a model type or a prefab name the feature destroys its own GameObject and
            // never subscribes to expansion events.
            if (featureModelType == null)
            {
                Destroy(gameObject);
                return;
            }
            if (expansionSignPrefabName == null)
            {
                Destroy(gameObject);
                return;
            }
            BoardExpansionFeatureModel.OnExpansionAdded += HandleOnExpansionAdded;
        }

        protected override void HandleOnDestroy()
        {
            BoardExpansionFeatureModel.OnExpansionAdded -= HandleOnExpansionAdded;
        }

        #endregion

        #region Refresh Board

        protected override void ReloadData()
        {
            // Unity defers Destroy to the end of the frame, so the old container can briefly
            // coexist with the new one; StopAllCoroutines halts coroutines running on this
            // component.
            if (_view != null)
            {
                Destroy(_view);
                StopAllCoroutines();
            }

            // Setup view to place your expansions in
            _view = transform.AddChild("Expansions");
            _view.transform.parent = transform;
            _view.transform.localPosition = Vector3.zero;

            PrefabLoader prefabLoader = _view.GetOrAddComponent<PrefabLoader>();
            
            // Iterating over expansions:
			foreach (var expansion in Model.AdjacentExpansions())
			{
                // These values are read now, per expansion, so the loader callback uses this
                // expansion's data even if it runs later.
                Vector3 position = expansion.BaseExpansion.Center;
                int serverX = expansion.BaseExpansion.ServerX;
                int serverZ = expansion.BaseExpansion.ServerZ;

                // The callback places and names the sign, reuses the configured ExpansionBehaviour
                // type or adds it, then sets it up with the expansion id, the model and this
                // feature.
                prefabLoader.InstantiateObject(expansionSignPrefabName, expansionObject =>
                {
                    expansionObject.transform.localPosition = position;
                    expansionObject.name = String.Format("ExpansionSign x:{0} z:{1}", serverX, serverZ);
                    ExpansionBehaviour expansionBehaviour = 
                        (ExpansionBehaviour) expansionObject.GetComponent(expansionBehaviourType.Type);
                    if (expansionBehaviour == null)
                    {
                        expansionBehaviour =
                            (ExpansionBehaviour) expansionObject.AddComponent(expansionBehaviourType.Type);
                    }
                    expansionBehaviour.Setup(expansion.BaseExpansion.expansionId, Model, 
                            this);
                });
            }
        }
        
        #endregion

        //
        // Public Interface
        //
        #region IExpansionFeatureListener implementation
        private void HandleOnExpansionAdded(int expansionId)
        {
            // Raised by the model after an expansion finishes and the bounds cache is cleared, so
            // the rebuilt signs reflect the new adjacency.
            ReloadData();
        }

        public virtual bool StartUserExpansion(int expansionId)
        {
            return Model.StartUserExpansion(expansionId);
        }

        public void FinishUserExpansion(int expansionId, int groundTileId = 0)
        {
            Model.FinishUserExpansion(expansionId, groundTileId);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// This name and featureModelType both have to be set, or HandleAwake destroys the feature.
        /// </summary>
        public string expansionSignPrefabName;
        [TypeReferences.ClassExtends(typeof(BoardExpansionFeatureModel), IncludeBase = true)]
        public TypeReferences.ClassTypeReference featureModelType;

        [TypeReferences.ClassExtends(typeof(ExpansionBehaviour), IncludeBase = true)]
        public TypeReferences.ClassTypeReference expansionBehaviourType;

        #endregion

        #region Instance Variables

        protected BoardExpansionFeatureModel _cachedModel;
        UnityEngine.GameObject _view;
        #endregion
    }
}
