/*
 * Execute saves each group's alpha, interactable and ignoreParentGroups into _previousStates
 * before it applies the nullable settings. Undo writes those saved values back and empties the
 * list. Execute clears the list first, so a second Execute without an Undo between them records
 * values that already include the first change. Null entries in the array are skipped and leave no
 * record.
 */
using System.Collections.Generic;
using UnityEngine;

using Belsavel.Core;

namespace Belsavel.Actions
{
    /// <summary>
    /// Sets alpha, interactable and ignoreParentGroups on the canvas group of each object (adding
    /// one where missing). Only the properties given a value are changed; Undo puts back what each
    /// group held before Execute.
    /// </summary>
    public class GameActionSetCanvasGroupProperties : IGameAction
    {
        private struct CanvasGroupState
        {
            public CanvasGroup group;
            public float alpha;
            public bool interactable;
            public bool ignoreParentGroups;
        }

        private GameObject[] _gameObjects;
        private List<CanvasGroupState> _previousStates = new List<CanvasGroupState>();

        public float? alpha;
        public bool? interactable;
        public bool? ignoreParentGroups;

        public GameActionSetCanvasGroupProperties(GameObject[] gameObjects)
        {
            // A null array becomes an empty one, so Execute and Undo then do nothing.
            _gameObjects = gameObjects ?? new GameObject[0];
        }

        public void Execute()
        {
            _previousStates.Clear();

            foreach (var gameObject in _gameObjects)
            {
                if (gameObject == null)
                {
                    continue;
                }

                // A group added here stays on the object after Undo; Undo restores only its three
                // values.
                var group = gameObject.GetOrAddComponent<CanvasGroup>();
                _previousStates.Add(new CanvasGroupState
                {
                    group = group,
                    alpha = group.alpha,
                    interactable = group.interactable,
                    ignoreParentGroups = group.ignoreParentGroups
                });

                // A null field leaves that property as it is, but its old value is still recorded
                // and written back by Undo.
                if (alpha.HasValue)
                {
                    group.alpha = alpha.Value;
                }
                if (interactable.HasValue)
                {
                    group.interactable = interactable.Value;
                }
                if (ignoreParentGroups.HasValue)
                {
                    group.ignoreParentGroups = ignoreParentGroups.Value;
                }
            }
        }

        public void Stop()
        {
        }

        public void Undo()
        {
            foreach (var state in _previousStates)
            {
                // Views destroyed meanwhile have nothing to restore.
                if (state.group == null)
                {
                    continue;
                }

                state.group.alpha = state.alpha;
                state.group.interactable = state.interactable;
                state.group.ignoreParentGroups = state.ignoreParentGroups;
            }

            // Clearing the list makes a second Undo do nothing until Execute runs again.
            _previousStates.Clear();
        }
    }
}
