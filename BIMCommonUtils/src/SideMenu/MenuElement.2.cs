/*
 * Holds a menu entry's group name, element name and text as plain settable strings.
 */
namespace BIMCommonUtils.SideMenu
{
    public class MenuElement
    {
        /// <summary>
        /// Starts every string as empty rather than null.
        /// </summary>
        public MenuElement()
        {
            GroupName = string.Empty;
            ElementName = string.Empty;
            ElementText = string.Empty;
        }

        public string GroupName { get; set; }
        public string ElementName { get; set; }
        public string ElementText { get; set; }
    }
}
