using UnityEngine;

namespace Belsavel.Core
{
	public static class Bezier
	{
		/// <summary>
		/// The point at t on the quadratic curve from p0 through control point p1 to p2. t is clamped
		/// to [0, 1], so t past 1 gives p2.
		/// </summary>
		public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			float u = 1f - t;
			return p0 * (u * u) + p1 * (2f * u * t) + p2 * (t * t);
		}
	}
}
