/*
 * Holds a tag name and a selection flag, with no validation or change notification.
 */
using Platform.Model;
namespace Platform.ViewModel
{
    class Tag
    {

        bool isSelected;
        public bool IsSelected
        {
            get { return this.isSelected; }
            set { this.isSelected = value; }
        }

        /// <summary>
        /// Starts as null, and the setter stores any value, including null or empty.
        /// </summary>
        string tagName;
        public string TagName
        {
            get { return this.tagName; }
            set { this.tagName = value; }
        }
    }
}
