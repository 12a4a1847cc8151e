/*
 * Defines three culture kinds, each pinned to an explicit integer value.
 */
namespace Dialogs
{
    public enum CultureType
    {
        UICulture           = 0,
        ReportCulture       = 1,
        NationalAnnex       = 2,
    }
}
