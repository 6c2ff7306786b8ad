using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// A UI object that keeps itself at its target's position plus an offset.
	/// </summary>
	public interface IFollowUIObject
	{
		Transform TargetTransform { set; }

		Vector3 Offset { get; set; }
	}
}
