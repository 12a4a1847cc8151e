/*
 * Holds every XmlDBState passed to _AddToPool in one static list shared by all instances; adding
 * the same instance twice stores it twice.
 */
using System.Collections.Generic;

namespace CommonControls.ODBMS
{
    public abstract partial class XmlDBState
    {
        private static readonly List<XmlDBState> _Pool = new List<XmlDBState>();

        private static void _AddToPool(XmlDBState obj)
        {
            _Pool.Add(obj);
        }
    }
}
