using System;
using UnityEngine;

namespace Belsavel.Core
{
	public static class RectExtensions
	{
		/// <summary>
		/// The sides of a bounding rect that a rect crosses.
		/// </summary>
		[Flags]
		public enum CollisionResult
		{
			None = 0,
			Left = 1,
			Right = 2,
			Top = 4,
			Bottom = 8,
		}

		/// <summary>
		/// Stands for "no rect" (e.g. bounds not computed yet); test for it with IsNullRect.
		/// </summary>
		public static readonly Rect NullRect = new Rect(float.NaN, float.NaN, float.NaN, float.NaN);

		public static bool IsNullRect(this Rect rect)
		{
			return float.IsNaN(rect.x) && float.IsNaN(rect.y) && float.IsNaN(rect.width) && float.IsNaN(rect.height);
		}

		/// <summary>
		/// True when the rects share part of an edge: they touch along x or y and overlap, by more than a
		/// point, along the other axis. Overlapping rects are not adjacent.
		/// </summary>
		public static bool IsAdjacent(this Rect rect, Rect other)
		{
			bool overlapX = rect.xMin < other.xMax && other.xMin < rect.xMax;
			bool overlapY = rect.yMin < other.yMax && other.yMin < rect.yMax;
			bool touchX = rect.xMax == other.xMin || other.xMax == rect.xMin;
			bool touchY = rect.yMax == other.yMin || other.yMax == rect.yMin;
			return (touchX && overlapY) || (touchY && overlapX);
		}

		/// <summary>
		/// The offset from the target's pivot at which this rect's pivot puts this rect beside the
		/// target, edge to edge, on the side given (in the rects' local units).
		/// </summary>
		public static Vector2 GetAdjacentPositionInDirection(this RectTransform rectTransform, RectTransform target, Direction direction)
		{
			Rect self = rectTransform.rect;
			Rect other = target.rect;
			switch (direction)
			{
			case Direction.Up:
				return new Vector2(0f, other.yMax - self.yMin);
			case Direction.Down:
				return new Vector2(0f, other.yMin - self.yMax);
			case Direction.Left:
				return new Vector2(other.xMin - self.xMax, 0f);
			default:
				return new Vector2(other.xMax - self.xMin, 0f);
			}
		}

		/// <summary>
		/// Tests this rect against the bounds in world space. Returns the sides it crosses, and sets
		/// correction to the world offset that moves it back inside (zero on a side it does not cross).
		/// </summary>
		public static CollisionResult TestWorldCollision(this RectTransform rectTransform, RectTransform bounds, ref Vector2 correction)
		{
			Vector3[] corners = new Vector3[4];
			rectTransform.GetWorldCorners(corners);
			Vector3 min = corners[0];
			Vector3 max = corners[2];

			bounds.GetWorldCorners(corners);
			Vector3 boundsMin = corners[0];
			Vector3 boundsMax = corners[2];

			CollisionResult result = CollisionResult.None;
			correction = Vector2.zero;

			if (min.x < boundsMin.x)
			{
				result |= CollisionResult.Left;
				correction.x = boundsMin.x - min.x;
			}
			else if (max.x > boundsMax.x)
			{
				result |= CollisionResult.Right;
				correction.x = boundsMax.x - max.x;
			}

			if (min.y < boundsMin.y)
			{
				result |= CollisionResult.Bottom;
				correction.y = boundsMin.y - min.y;
			}
			else if (max.y > boundsMax.y)
			{
				result |= CollisionResult.Top;
				correction.y = boundsMax.y - max.y;
			}

			return result;
		}
	}
}
