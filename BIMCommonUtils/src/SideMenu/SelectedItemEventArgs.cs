/*
 * Carries the item selected before and after a selection change, both typed as object so any item
 * type fits.
 */
#region

using System;

#endregion

namespace BIMCommonUtils.SideMenu
{
    public class SelectedItemEventArgs : EventArgs
    {
        public object PreviousItem { get; set; }

        public object NextItem { get; set; }

        /// <summary>
        /// Leaves both items null for callers that set them afterwards.
        /// </summary>
        public SelectedItemEventArgs()
        {
        }

        public SelectedItemEventArgs(object previousItem, object nextItem)
        {
            this.PreviousItem = previousItem;
            this.NextItem = nextItem;
        }
    }
}
