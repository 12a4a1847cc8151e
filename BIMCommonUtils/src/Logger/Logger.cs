/*
 * Keeps log entries in one static list and one static change event, shared by every Logger
 * instance. Each level method wraps its message in a LogItem and passes it to ADD, which skips
 * duplicates, appends the entry and, by default, raises the event through ShowIfNotEmpty. Clear
 * removes all entries or one connection's entries, and readers get counts or a time-ordered view
 * of the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace BIMCommonUtils.Logger
{
    public partial class Logger
    {
        private static LogChanged OnLogChangedImpl;
        private static List<LogItem> LogItems = new List<LogItem>();
        private static bool enableLoggingImpl;

        public Logger()
        {
        }

        public int ItemsCount { get { return LogItems.Count; } }

        public static event LogChanged OnLogChanged
        {
            add
            {
                LogChanged initialValue;
                LogChanged newValue;
                do
                {
                    // Snapshot the delegate; if another thread replaces it before the exchange,
                    // CompareExchange returns a different value and the loop retries, so a
                    // concurrent subscription is not lost.
                    initialValue = OnLogChangedImpl;
                    newValue = (LogChanged)LogChanged.Combine(initialValue, value);
                } while (initialValue != System.Threading.Interlocked.CompareExchange(ref OnLogChangedImpl, newValue, initialValue));
            }
            remove
            {
                LogChanged initialValue;
                LogChanged newValue;
                do
                {
                    initialValue = OnLogChangedImpl;
                    newValue = (LogChanged)LogChanged.Remove(initialValue, value);
                } while (initialValue != System.Threading.Interlocked.CompareExchange(ref OnLogChangedImpl, newValue, initialValue));
            }
        }
        
        public bool EnableLogging {
            get { return enableLoggingImpl; }
            // The flag is static, so setting it on one instance changes it for all.
            set { enableLoggingImpl = value; }
        }
        
        public void DEBUG(string message)
        {
            // Connection id -1 is also Clear's "everything" value, so entries logged this way can
            // only be removed by a full clear.
            DEBUG(message, true, -1);
        }

        public void DEBUG(string message, bool show, int connectionId)
        {
            ADD(new LogItem(LogItemTypes.DEBUG, message, connectionId), show);
        }

        public void ERROR(string message)
        {
            ERROR(message, true, -1);
        }

        public void ERROR(string message, bool show, int connectionId)
        {
            ADD(new LogItem(LogItemTypes.APP_ERROR, message, connectionId), show);
        }

        public void DATAERROR(string message, bool show, int connectionId)
        {
            ADD(new LogItem(LogItemTypes.DATA_ERROR, message, connectionId), show);
        }

        public void INFO(string message)
        {
            INFO(message, true , -1);
        }

        public void INFO(string message, bool show , int connectionId)
        {
            ADD(new LogItem(LogItemTypes.INFO, message , connectionId), show);
        }

        public void OK(string message , bool show , int connectionId)
        {
            ADD(new LogItem(LogItemTypes.OK, message , connectionId), show);
        }

        public void Clear()
        {
            Clear(false, -1);
        }

        public void Clear(bool show, int id)
        {
            // -1 selects all connections, so the whole list is emptied.
            if (id == -1)
                LogItems.Clear();
            else
            {
                // Where is lazy, so matches are copied out first; removing from LogItems while
                // enumerating this query would make the list's enumerator throw.
                IEnumerable<LogItem> toRemove = LogItems.Where(itm => itm.ConnectionId == id);
                List<LogItem> nonBackup = new List<LogItem>();
                foreach (LogItem item in toRemove)
                {
                    nonBackup.Add(item);
                }
                foreach (LogItem itm in nonBackup)
                {
                    LogItems.Remove(itm);
                }
            }
            if (show) ShowIfNotEmpty();
        }

        public IOrderedEnumerable<LogItem> GetAllItems()
        {
            // Deferred and stable: sorted by the stored date and time when enumerated, and entries
            // with equal times keep insertion order.
            var itms = LogItems.OrderBy(c => c.Time);
            return itms;
        }

        public void ADD(LogItem item)
        {
            ADD(item, true);
        }

        public void ADD(LogItem item, bool show)
        {
            // Contains uses LogItem's equality, and an item already present is dropped without
            // raising the event.
            if (LogItems.Contains(item)) return;
            LogItems.Add(item);
            if (!show) return;
            ShowIfNotEmpty();
        }

        public void ShowIfNotEmpty()
        {
            // Only a subscriber is checked, not the item count, so handlers still fire after Clear
            // empties the list.
            if (OnLogChangedImpl != null) OnLogChangedImpl();
        }

        public int ErrorsCount
        {
            get
            {
                // DEBUG and INFO entries count as errors here too: with OK, INFO and APP_ERROR
                // stored, the result is 2.
                return
                   LogItems.Where(c => c.ItemType != LogItemTypes.OK).Count();
            }
        }
    }
}
