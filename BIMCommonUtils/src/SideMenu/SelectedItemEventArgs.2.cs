/*
 * Event data carrying a previous item and a next item, both as untyped objects.
 */
using System;

namespace BIMCommonUtils.SideMenu
{
    public class SelectedItemEventArgs : EventArgs
    {
        public object PreviousItem { get; set; }
        public object NextItem { get; set; }
    }
}
