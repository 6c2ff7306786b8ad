using System;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// Editor hint: the field can be edited in the inspector only while the game is not playing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class DisableInspectorOnPlayAttribute : PropertyAttribute
	{
	}
}
