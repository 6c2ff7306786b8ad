// Stand-in for the namespace S8Aop, which Game/AppFacebookHelper.cs imports (using S8Aop;) and from which it
// uses nothing. A namespace exists only with a type in it.
namespace S8Aop
{
	internal static class NamespacePlaceholder
	{
	}
}
