using System.Windows;

namespace BIMCommonUtils.Logger
{
    /// <summary> Selection of log message-types
    /// 
    ///     LogItemTypes:
    ///         DATA_ERROR  - 0 
    ///         APP_ERROR   - 1
    ///         DEBUG       - 2
    ///         INFO        - 3
    ///         OK          - 4
    /// 
    /// </summary>
    public enum LogItemTypes
    {
        /// <summary>
        /// Values follow declaration order, so the numbers in the summary above hold only while
        /// members keep this order.
        /// </summary>
        DATA_ERROR,
        APP_ERROR,
        DEBUG,
        INFO,
        OK
    }
}
