/*
 * Holds one log entry: its kind, message text, connection id and the local time taken when it is
 * built. Equality compares message, kind and connection id but not time. Ordering groups entries
 * by connection id first, then by message text through string.Compare.
 */
using System;

namespace BIMCommonUtils.Logger {
    public class LogItem : IComparable, IComparable<LogItem> {
        private LogItemTypes _type;
        private string _message;
        private DateTime _date;
        private int _connId;
        public LogItemTypes ItemType {
            get { return _type; }
            set { _type = value; }
        }
        public string Message {
            get { return _message; }
            set { _message = value; }
        }
        /// <summary>
        /// Gives only the short time string of the stored moment, so the day is dropped from the
        /// display.
        /// </summary>
        public string Date { get { return _date.ToShortTimeString(); } }

        /// <summary>
        /// The full date and time stored, by which the log sorts its entries.
        /// </summary>
        internal DateTime Time { get { return _date; } }

        public int ConnectionId {
            get { return _connId; }
            set { _connId = value; }
        }
        public LogItem(LogItemTypes type, string message, int connectionId) {
            // Stamped once at construction; no setter exists, so the time stays fixed for the
            // entry's life.
            _date = DateTime.Now;
            ItemType = type;
            Message = message;
            _connId = connectionId;
        }
        public override bool Equals(object obj) {
            bool f = false;
                LogItem item = obj as LogItem;
                if (item != null) {
                    if (item.Message == Message &&
                        item.ItemType == this.ItemType &&
                        item.ConnectionId == ConnectionId) {
                       f = true;
                    }
                }
            return f;
        }
        int IComparable.CompareTo(object obj) {
           // An argument that is not a LogItem becomes null here, which the typed CompareTo treats
           // as equal and returns 0.
           int r= CompareTo(obj as LogItem);
            return r;
        }

        public int CompareTo(LogItem logItem) {
            int result;
            // The same reference, or a null argument, compares as 0.
            if (logItem != this && logItem != null) {
                if (logItem.ConnectionId == ConnectionId) {
                    if (Message != logItem.Message) {
                        result = string.Compare(this.Message, logItem.Message);
                    } else {
                        result = 0;
                    }
                } else {
                    // Entries from different connections sort by id, e.g. id 2 against id 5 gives
                    // a negative result, placing id 2 first.
                    result = (ConnectionId).CompareTo(logItem.ConnectionId);
                }
            } else  {
                result = 0;
            }
            return result;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }
}
