using System.Windows.Threading;

namespace Platform.Helpers
{
    /// <summary>
    /// The dispatcher of the platform windows' thread, for work that callbacks on worker threads hand
    /// back to the windows; the browser window sets it when it opens.
    /// </summary>
    internal static class WindowDispather
    {
        internal static Dispatcher CurrentDispacher { get; set; }
    }
}
