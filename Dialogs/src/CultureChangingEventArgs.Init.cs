namespace Dialogs
{
    public partial class CultureChangingEventArgs
    {
        /// <summary>
        /// A hook for a part that sets starting values; none does, so the call compiles away.
        /// </summary>
        partial void Init();
    }
}
