/*
 * Tutorial action that moves a list of GameObjects, with all their children, to a named layer
 * while active. It remembers each object's previous layer so that ending can put it back. The
 * target layer is the first name in the info's layerNames.
 */
using System.Collections.Generic;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionSetGameObjectsLayer : TutorialAction
    {
        private TutorialActionGameObjectInfo _gameObjectInfo;

        private Dictionary<GameObject, int> _previousLayerMap;

        public TutorialActionSetGameObjectsLayer()
        {
        }

        public override void OnActionStarted()
        {
            // The map is rebuilt on every start, so an empty or missing layer name leaves it
            // empty, and ending then restores nothing.
            _previousLayerMap = new Dictionary<GameObject, int>();

            var layerName = _gameObjectInfo.layerNames.GetFirst();

            if (string.IsNullOrEmpty(layerName))
            {
                return;
            }

            foreach (var go in _gameObjectInfo.GetObjectList())
            {
                if (go == null)
                {
                    continue;
                }

                // Only the root's layer is saved, and restoring applies it to the whole hierarchy.
                // An object listed twice makes Add throw.
                _previousLayerMap.Add(go, go.layer);

                var newLayer = LayerMask.NameToLayer(layerName);

                go.SetLayerRecursively(newLayer);
            }
        }

        public override void OnActionEnded()
        {
            foreach (var go in _previousLayerMap.Keys)
            {
                if (go == null)
                {
                    continue;
                }

                var layer = _previousLayerMap[go];

                go.SetLayerRecursively(layer);
            }
        }
        public override void LoadFromMessage(TutorialActionMessage message)
        {
            _gameObjectInfo = new TutorialActionGameObjectInfo(message);
            base.LoadFromMessage(message);
        }
    }
}
