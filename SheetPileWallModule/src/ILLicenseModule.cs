/// <summary>
/// Empty internal class whose only member is a parameterless constructor.
/// </summary>
internal class ILLicenseModule
{
	public ILLicenseModule()
	{
	}
}
