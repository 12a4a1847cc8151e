using System;

namespace CommunicationComponents
{
    /// <summary>
    /// Every field is read from the resource set once, when the class is first used, so a change to
    /// the resources takes effect only on the next start. The fields are public and not readonly,
    /// so any code may overwrite them at run time.
    /// </summary>
    public class Statics
    {
        /// <summary>
        /// Writes the host id.
        /// </summary>
        public static string HOST_ID = Resources.Resources.HostID;

        /// <summary>
        /// Writes the type of the host.
        /// </summary>
        public static string HOST_ID_TYPE = Resources.Resources.HostIDType;

        /// <summary>
        /// Writes the server host id.
        /// </summary>
        public static string SERVER_HOST_ID = Resources.Resources.ServerHostID;

        /// <summary>
        /// Writes the order id.
        /// </summary>
        public static string ORDER_ID = Resources.Resources.OrderID;

        /// <summary>
        /// Writes the user culture info.
        /// </summary>
        public static string CULTURE_INFO = Resources.Resources.CultureInfo;

        /// <summary>
        /// Writes the license string.
        /// </summary>
        public static string LICENSE_STRING = Resources.Resources.LicenseString;
	
	/// <summary>
        /// Log info package
        /// </summary>
        public static string LOG_INFO = Resources.Resources.LogInfo;
        /// <summary>
        /// Sibling of LOG_INFO taken from its own resource entry, so changing LOG_INFO leaves this
        /// value unchanged.
        /// </summary>
        public static string LOG_INFO_ARRAY = Resources.Resources.LogInfoArray;

        /// <summary>
        /// Log gz info package
        /// </summary>
        public static string LOG_GZ_INFO = Resources.Resources.LogGZInfo;
        /// <summary>
        /// Paired with LOG_GZ_INFO in the same way, with its own resource entry.
        /// </summary>
        public static string LOG_GZ_INFO_ARRAY = Resources.Resources.LogGZInfoArray;

        /// <summary>
        /// Version info package
        /// </summary>
        public static string VER_INFO = Resources.Resources.VerInfo;

        /// <summary>
        /// The plain and gz packs come from separate resource entries, so each must be edited on
        /// its own.
        /// </summary>
        public static string SAX_PACK = Resources.Resources.SAX_Pack;
        public static string SAX_GZ_PACK = Resources.Resources.SAX_GZ_Pack;

        /// <summary>
        /// The field name differs from its resource entry name, SNIPPET, so a search by one name
        /// misses the other.
        /// </summary>
        public static string SE_SNIPPET = Resources.Resources.SNIPPET;

        /// <summary>
        /// Updates status
        /// </summary>
        public static string UPDATES_STATUS = Resources.Resources.UpdatesStatus;

        /// <summary>
        /// Prefix of the licence pages' log lines.
        /// </summary>
        public static string LLOG_WINDOW = Resources.Resources.LLogWindow;
    }
}
