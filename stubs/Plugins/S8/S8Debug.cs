// Stand-in for the namespace S8Debug, which Game/AppFacebookHelper.cs and Game/EnergyStoreViewController.cs
// import (using S8Debug;) and from which they use nothing. A namespace exists only with a type in it.
namespace S8Debug
{
	internal static class NamespacePlaceholder
	{
	}
}
