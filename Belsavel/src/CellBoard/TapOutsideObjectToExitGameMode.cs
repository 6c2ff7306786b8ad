/*
 * Each frame, this disables the configured game mode when a touch ends outside this object, or
 * while the debug key is held. A touch counts only if it did not move past the drag threshold
 * after touch-down. The event system raycast at release must also hit neither this object nor
 * anything carrying an ignored tag.
 */
namespace Belsavel.CellBoard
{
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

using Belsavel.GameModes;
using Belsavel.InputHandling;

[RequireComponent(typeof(TappableObject))]
public class TapOutsideObjectToExitGameMode : MonoBehaviour {

    bool _dragged;
    Vector3 _touchDownPosition = Vector3.zero;

    [SerializeField]
    float _dragThreshold = 50f;

    [TypeReferences.ClassExtends(typeof(GameMode))]
    public TypeReferences.ClassTypeReference gameMode;
    public KeyCode debugKeyPress = KeyCode.Space;

    public string[] ignoreTags = new string[] {};

    void Update()
    {
        if(IsTappingOutsideObject())
        {
            GameModeManager.Instance.DisableGameMode(gameMode.Type);
        }
    }

    bool IsTappingOutsideObject()
    {
        // GetKey is true on every frame the key is held, so the mode is disabled each of those
        // frames.
        if (Input.GetKey(debugKeyPress))
        {
            return true;
        }

        if (TouchInput.IsTouchDown)
        {
            _touchDownPosition = (Vector3)TouchInput.TouchPosition;
            _dragged = false;
            return false;
        }

        if (!_dragged && TouchInput.Phase == TouchPhase.Moved)
        {
            // The move is measured from the touch-down point. From (100,100) to (140,130) is
            // exactly 50, which is not above 50f, so it still counts as a tap.
            if (Vector3.Distance(_touchDownPosition, (Vector3)TouchInput.TouchPosition) > _dragThreshold)
            {
                _dragged = true;
            }
        }

        if (!TouchInput.IsTouchUp)
        {
            return false;
        }

        if (_dragged)
        {
            _dragged = false;
            return false;
        }

        var hits = new List<RaycastResult>();
        var pointerData = new PointerEventData(EventSystem.current) { position = TouchInput.TouchPosition };
        // Only event system raycasters are queried, so objects no raycaster reports cannot block
        // the exit.
        EventSystem.current.RaycastAll(pointerData, hits);

        foreach (var hit in hits)
        {
            foreach(var ignoreTag in ignoreTags)
            {
                if(hit.gameObject.CompareTag(ignoreTag))
                {
                    return false;
                }
            }

            // The test is exact identity, so a hit on a child of this object counts as outside.
            if (hit.gameObject == gameObject)
            {
                return false;
            }
        }

        // An empty hit list also counts as a tap outside.
        return true;
    }
}
}
