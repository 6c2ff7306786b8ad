/*
 * Abstracts touch input as down, up and touching flags, a touch count and a position.
 */
using UnityEngine;

namespace Belsavel.InputHandling
{
    public interface ITouchHandler
    {
        bool IsTouchDown { get; }

        bool IsTouchUp { get; }

        bool IsTouching { get; }

        int TouchCount { get; }

        Vector2 TouchPosition { get; }
    }
}
