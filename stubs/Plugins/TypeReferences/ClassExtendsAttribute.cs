// Stand-in for the TypeReferences package's [ClassExtends(typeof(X), IncludeBase = ...)], an inspector hint
// on ClassTypeReference fields naming the base class that the chosen type must extend.
using System;

namespace TypeReferences
{
	public sealed class ClassExtendsAttribute : ClassTypeConstraintAttribute
	{
		public ClassExtendsAttribute(Type baseType) {
			BaseType = baseType;
		}

		public Type BaseType { get; private set; }
	}
}
