// Stand-in for the TypeReferences package's ClassTypeReference, as the game's inspector fields use it
// (BoardManager, BoardStorageManager, BoardExpansionFeature, GameModeManager, LootManager, ...): a
// serializable holder of a class Type, built with a Type or left empty (Type null) as an unset field.
using System;

namespace TypeReferences
{
	[Serializable]
	public sealed class ClassTypeReference
	{
		public ClassTypeReference() {
		}

		public ClassTypeReference(Type type) {
			Type = type;
		}

		public Type Type { get; set; }
	}
}
