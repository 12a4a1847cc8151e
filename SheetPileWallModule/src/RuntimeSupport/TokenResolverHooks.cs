// Stand-in for the obfuscator's per-instance hook that TokenResolver calls on itself: it does nothing.
namespace RuntimeHandles
{
	internal partial class TokenResolver
	{
		internal static void EnsureInitialized(object instance)
		{
		}
	}
}
