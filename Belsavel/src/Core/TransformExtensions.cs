using UnityEngine;

namespace Belsavel.Core
{
	public static class TransformExtensions
	{
		/// <summary>
		/// Creates an empty child object with the name, at the local position given (the parent's
		/// origin by default).
		/// </summary>
		public static GameObject AddChild(this Transform parent, string name)
		{
			return parent.AddChild(name, Vector3.zero);
		}

		public static GameObject AddChild(this Transform parent, string name, Vector3 localPosition)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent, false);
			child.transform.localPosition = localPosition;
			return child;
		}
	}
}
