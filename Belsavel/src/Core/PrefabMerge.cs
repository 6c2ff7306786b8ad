using System;
using System.Reflection;
using UnityEngine;

namespace Belsavel.Core
{
	public static class PrefabMerge
	{
		/// <summary>
		/// Adds to the destination a component of the original's type and copies into it the public
		/// fields and settable properties declared by that type and its bases below Component.
		/// </summary>
		public static Component CopyComponent(Component original, GameObject destination)
		{
			Type type = original.GetType();
			Component copy = destination.AddComponent(type);

			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
				foreach (FieldInfo field in t.GetFields(flags))
				{
					field.SetValue(copy, field.GetValue(original));
				}
				foreach (PropertyInfo property in t.GetProperties(flags))
				{
					if (property.GetGetMethod() != null && property.GetSetMethod() != null && property.GetIndexParameters().Length == 0)
					{
						property.SetValue(copy, property.GetValue(original, null), null);
					}
				}
			}
			return copy;
		}
	}
}
