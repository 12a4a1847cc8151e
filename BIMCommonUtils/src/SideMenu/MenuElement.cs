/*
 * Holds the group, name and display text of one side-menu entry as three freely settable strings.
 */
#region

using System;

#endregion

namespace BIMCommonUtils.SideMenu
{
    public class MenuElement
    {
        private string groupNameValue;
        private string elementNameValue;
        private string elementTextValue;

        public string GroupName {
            get { return groupNameValue; }
            set { groupNameValue = value; }
        }

        public string ElementName {
            get { return elementNameValue; }
            set { elementNameValue = value; }
        }

        public string ElementText {
            get { return elementTextValue; }
            set { elementTextValue = value; }
        }

        /// <summary>
        /// Starts every field as String.Empty, so a new element reads empty text rather than null
        /// until a setter assigns another value.
        /// </summary>
        public MenuElement() {
            groupNameValue = String.Empty;
            elementNameValue = String.Empty;
            elementTextValue = String.Empty;
        }
    }
}
