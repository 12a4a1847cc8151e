internal partial class ILLicenseModule
{
    public ILLicenseModule()
    {
        // Runs before Validate, so the license loader is initialized before validation starts.
        InitializeRuntime();
        Validate(this);
    }

    internal static void InitializeRuntime()
    {
        LicenseRuntime.Loader.Initialize();
    }
}
