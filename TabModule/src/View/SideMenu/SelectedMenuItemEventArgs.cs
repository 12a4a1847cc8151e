using System;
using TabModule.View.SideMenu.Enums;

namespace TabModule.View.SideMenu
{
    /// <summary>
    /// EventArgs class
    /// </summary>
    public class SelectedMenuItemEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor. The parameterless constructor leaves it at the
        /// SelectionTypes default, which is the member whose value is zero.
        /// </summary>
        private SelectionTypes _currentSelection;

        /// <summary>
        /// Selected item
        /// </summary>
        public SelectionTypes CurrentSelection
        {
            get { return _currentSelection; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SelectedMenuItemEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selecionType">Selected item</param>
        public SelectedMenuItemEventArgs(SelectionTypes selecionType)
            : base()
        {
            _currentSelection = selecionType;
        }
    }
}
