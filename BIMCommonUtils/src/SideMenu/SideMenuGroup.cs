using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BIMCommonUtils.SideMenu
{
    /// <summary>
    /// Expander based menu group holding side menu elements.
    /// </summary>
    public class SideMenuGroup : Expander
    {
        #region Private Methods
        /// <summary>
        /// Adds a separator line below the last inserted menu element.
        /// </summary>
        private void CreateMenuGroup()
        {
            // The separator is an empty canvas. With no children, only its background colour and
            // fixed height make up the visible line.
            Canvas backgroundCanvas;
            backgroundCanvas = new Canvas();
            backgroundCanvas.Background = new SolidColorBrush(Color.FromArgb(255, 198, 198, 198));
            backgroundCanvas.HorizontalAlignment = HorizontalAlignment.Stretch;
            // One device-independent pixel tall. Stretch makes it span the full width of the stack
            // panel.
            backgroundCanvas.Height = 1;
            ((StackPanel)this.Content).Children.Add(backgroundCanvas);
        }

        #endregion



        /// <summary>
        /// Menu group expander header content.
        /// </summary>
        public string MenuGroupText
        {
            get
            {
                // The header must hold a string or null; any other header content makes this cast
                // throw.
                return (string)this.Header;
            }
            set
            {
                this.Header = value;
            }
        }

        /// <summary>
        /// Binding, assigned to menu group header content.
        /// </summary>
        public System.Windows.Data.Binding MenuGroupTextBinding
        {
            get
            {
                return System.Windows.Data.BindingOperations.GetBinding(this, HeaderedContentControl.HeaderProperty);
            }
            set
            {
                // Setting a binding replaces any header text assigned earlier through
                // MenuGroupText.
                this.SetBinding(HeaderedContentControl.HeaderProperty, value);
            }
        }


        /// <summary>
        /// Gets and sets whether the menu group is expanded.
        /// </summary>
        public bool MenuGroupExpanded
        {
            get
            {
                return IsExpanded;
            }
            set
            {
                IsExpanded = value;
            }
        }


        /// <summary>
        /// Insert SideMenuElement into menu group.
        /// </summary>
        /// <param name="MenuElement">SideMenuelement to insert into menu group.</param>
        public void InsertMenuElement(SideMenuElement MenuElement)
        {
            ((StackPanel)this.Content).Children.Add(MenuElement);
            // Every element is followed by its own separator, so the panel's children alternate
            // element and separator. The lookups below skip the separators.
            CreateMenuGroup();
        }

        /// <summary>
        /// Gets first menu group element.
        /// </summary>
        /// <returns>SideMenuElement - first element of menu group.</returns>
        public SideMenuElement GetFirstElement()
        {
            SideMenuElement firstMenuElement = null;

            // Returns null when the panel holds no SideMenuElement.
            foreach (var element in ((StackPanel)this.Content).Children)
            {
                firstMenuElement = element as SideMenuElement;
                if (firstMenuElement != null)
                    break;
            }
            return firstMenuElement;
        }

        /// <summary>
        /// Gets menu group element fron zero based index value.
        /// </summary>
        /// <param name="index">Element index to access.</param>
        /// <returns>SideMenuElement value from given index.</returns>
        public SideMenuElement GetElementFromIndex(int index)
        {
            SideMenuElement indexedMenuElement = null;
            int indexCounter = 0;

            // Only SideMenuElements are counted, so for children [A, line, B, line], index 1
            // yields B.
            foreach (var element in ((StackPanel)this.Content).Children)
            {
                indexedMenuElement = element as SideMenuElement;
                if (indexedMenuElement == null)
                    continue;
                if (indexCounter == index)
                    break;
                indexCounter++;
            }
            return indexedMenuElement;
        }

        /// <summary>
        /// Gets whether the validation process has completed.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                return true;
            }
        }
    }
}
