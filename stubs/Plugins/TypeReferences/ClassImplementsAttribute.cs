// Stand-in for the TypeReferences package's [ClassImplements(typeof(I))], an inspector hint on
// ClassTypeReference fields naming the interface that the chosen type must implement.
using System;

namespace TypeReferences
{
	public sealed class ClassImplementsAttribute : ClassTypeConstraintAttribute
	{
		public ClassImplementsAttribute(Type interfaceType) {
			InterfaceType = interfaceType;
		}

		public Type InterfaceType { get; private set; }
	}
}
