/*
 * Declares an empty internal class with no members or behavior.
 */
#region Using


#endregion

internal class ILLicenseModule
{
}
