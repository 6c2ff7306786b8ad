// Stand-in for the TypeReferences package's ClassTypeConstraintAttribute: the common base of
// [ClassExtends] and [ClassImplements], with the named argument IncludeBase seen in the game's fields.
using System;

namespace TypeReferences
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public abstract class ClassTypeConstraintAttribute : Attribute
	{
		public bool IncludeBase { get; set; }
	}
}
