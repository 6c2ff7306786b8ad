using System;

namespace Belsavel.Core
{
	public static class AttributeExtensions
	{
		/// <summary>
		/// The type's attribute of type T (inherited ones included), or null if it has none.
		/// </summary>
		public static T GetAttribute<T>(this Type type) where T : Attribute
		{
			return (T) Attribute.GetCustomAttribute(type, typeof(T), true);
		}
	}
}
