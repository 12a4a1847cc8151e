/*
 * Declares an empty internal class whose constructor does nothing.
 */
using System.Runtime.CompilerServices;

internal class ILLicenseModule
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public ILLicenseModule()
	{
	}
}
