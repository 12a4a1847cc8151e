using System;
using System.Collections.Generic;
using System.Linq;

namespace BIMCommonUtils.Logger
{
    /// <summary>
    /// Every instance shares one static item list, one enable flag and one static OnLogChanged
    /// event, so any Logger sees and changes the same log.
    /// </summary>
    public class Logger
    {
        private static List<LogItem> items;

        public Logger()
        {
        }

        /// <summary>
        /// Does nothing when no handler is attached, so logging works without a log window.
        /// </summary>
        private void RaiseLogChanged()
        {
            if (OnLogChanged == null)
            { return; }
            OnLogChanged();
        }

        /// <summary>
        /// Gets the count of the list
        /// </summary>
        public int ItemsCount
        {
            get
            {
                return items.Count;
            }
        }
        /// <summary>
        /// Triggers when the log is updated
        /// </summary>
        public static event LogChanged OnLogChanged;
        /// <summary>
        /// Gets or sets a value indicating whether logging is enabled.
        /// </summary>
        public bool EnableLogging
        {
            get
            {
                return enableLogging;
            }
            set
            {
                enableLogging = value;
            }
        }

        /// <summary>
        /// EnableLogging only reads and writes this flag; none of the logging methods shown here
        /// check it.
        /// </summary>
        private static bool enableLogging;

        /// <summary>
        /// Logs the specified message as DEBUG.
        /// </summary>
        /// <param name="message">The message.</param>
        public void DEBUG(string message)
        {
            DEBUG(message, true, -1);
        }
        /// <summary>
        /// Logs the specified state.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="show">if set to <c>true</c> [show].</param>
        /// <param name="connectionId">The connection id.</param>
        public void DEBUG(string message, bool show, int connectionId)
        {
            ADD(new LogItem(LogItemTypes.DEBUG, message, connectionId), show);
        }

        /// <summary>
        /// Logs the specified message as Error.
        /// </summary>
        /// <param name="message">The message.</param>
        public void ERROR(string message)
        {
            ERROR(message, true, -1);
        }
        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="show">if set to <c>true</c> [show].</param>
        /// <param name="connectionId">The connection id.</param>
        public void ERROR(string message, bool show, int connectionId)
        {
            ADD(new LogItem(LogItemTypes.APP_ERROR, message, connectionId), show);
        }

        /// <summary>
        /// Logs the specified message as Data Error.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="show">if set to <c>true</c> [show].</param>
        /// <param name="connectionId">The connection id.</param>
        public void DATAERROR(string message, bool show, int connectionId)
        {
            ADD(new LogItem(LogItemTypes.DATA_ERROR, message, connectionId), show);
        }
        /// <summary>
        /// Logs the specified message as INFO.
        /// </summary>
        /// <param name="message">The message.</param>
        public void INFO(string message)
        {
            INFO(message, true, -1);
        }
        /// <summary>
        /// Logs the specified message as INFO.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="show">if set to <c>true</c> [show].</param>
        /// <param name="connectionId">The connection id.</param>
        public void INFO(string message, bool show, int connectionId)
        {
            ADD(new LogItem(LogItemTypes.INFO, message, connectionId), show);
        }
        /// <summary>
        /// Logs the specified message as OK.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="show">if set to <c>true</c> [show].</param>
        /// <param name="connectionId">The connection id.</param>
        public void OK(string message, bool show, int connectionId)
        {
            ADD(new LogItem(LogItemTypes.OK, message, connectionId), show);
        }

        /// <summary>
        /// Clears the Log.
        /// </summary>
        public void Clear()
        {
            // This overload passes show as false, so listeners are not told when the whole log is
            // emptied.
            Clear(false, -1);
        }
        /// <summary>
        /// Clears the specified log items. 
        /// </summary>
        /// <param name="show">if set to <c>true</c> [show].</param>
        /// <param name="id">if not -1 - it clears only the items with this id.</param>
        public void Clear(bool show, int id)
        {
            // -1 is the same id the short overloads log with, so it cannot be used to clear only
            // connection-less items; it always clears everything.
            if (id != -1)
            {
                var lst = items.Where(itm => itm.ConnectionId == id);
                // The matches are copied into a separate list first because removing from items
                // while the lazy Where is still enumerating it would throw.
                var lst2 = new List<LogItem>();
                foreach (var itm in lst)
                {
                    lst2.Add(itm);
                }
                foreach (var itm in lst2)
                {
                    items.Remove(itm);
                }
            }
            else
                items.Clear();
            if (!show)
            {
                return;
            }
            RaiseLogChanged();
        }
        /// <summary>
        /// Returns all the log items.
        /// </summary>
        public IOrderedEnumerable<LogItem> GetAllItems()
        {
            var lst = items;
            // Sorted by the stored date and time at enumeration time, so the result reflects the
            // list as it is when iterated, not when this method was called.
            return lst.OrderBy(c => c.Time);
        }

        /// <summary>
        /// Adds a specified item in the log and updates the log window if log is shown.
        /// </summary>
        /// <param name="item">The item.</param>
        public void ADD(LogItem item)
        {
            ADD(item, true);
        }
        /// <summary>
        /// Adds a specified item in the log and updates the log window if log is shown and [show]=true.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="show">if set to <c>true</c> [show].</param>
        public void ADD(LogItem item, bool show)
        {
            // An item already in the list is ignored and no change is raised, so adding it again
            // is a no-op.
            var b = items.Contains(item);
            if (b)
            {
                return;
            }
            items.Add(item);
            // With show false the item is still stored; only the listener notification is skipped.
            if (!show)
            {
                return;
            }
            RaiseLogChanged();
        }
        /// <summary>
        /// Shows the log.
        /// </summary>
        public void ShowIfNotEmpty()
        {
            // Raises the change event unconditionally, even if the log is empty.
            RaiseLogChanged();
        }
        /// <summary>
        /// Gets the count of all the errors.
        /// </summary>
        public int ErrorsCount
        {
            get
            {
                var lst = items;
                // Everything except OK counts as an error here, so DEBUG and INFO entries are
                // included as well as APP_ERROR and DATA_ERROR.
                var lst2 = lst.Where(c => c.ItemType != LogItemTypes.OK);
                return lst2.Count();
            }
        }
        /// <summary>
        /// The shared list is created once per process here, before any instance or static member
        /// is used, so items is never null.
        /// </summary>
        static Logger()
        {
            items = new List<LogItem>();
        }
        #region delegates definition
        /// <summary>
        /// Handler for the logger
        /// </summary>
        public delegate void LogChanged();
        #endregion
    }
}
