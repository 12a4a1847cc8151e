/*
 * Builds a collapsible side-menu section as a WPF Expander whose body is a vertical StackPanel.
 * Elements are appended through InsertMenuElement, and each is followed by a thin gray divider, so
 * the children run divider, element, divider. The lookups count only SideMenuElement children and
 * skip dividers.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Data;

namespace BIMCommonUtils.SideMenu
{
    public class SideMenuGroup : Expander
    {
        public SideMenuGroup()
        {
            StackPanel ContentPanel;

            Content = null;
            Foreground = new SolidColorBrush(Colors.White);

            Background = new SolidColorBrush(Color.FromArgb(0xff, 0xff, 0x8c, 0));
            Padding = new Thickness(0, 3, 0, 3);

            ExpandDirection = ExpandDirection.Down;
            IsExpanded = true;

            ContentPanel = new StackPanel();
            ContentPanel.Orientation = Orientation.Vertical;
            ContentPanel.HorizontalAlignment = HorizontalAlignment.Stretch;

            // Content is assigned before InsertIconsIntoGroup runs, because that method casts
            // Content to StackPanel and would throw on the null set above.
            Content = ContentPanel;

            InsertIconsIntoGroup();
        }

        /// <summary>
        /// Adds a 1-pixel-high gray Canvas stretched across the panel as a divider line.
        /// </summary>
        private void InsertIconsIntoGroup()
        {
            Canvas BackgroundCanvas = new Canvas();
            BackgroundCanvas.HorizontalAlignment = HorizontalAlignment.Stretch;

            BackgroundCanvas.Background = new SolidColorBrush(Color.FromArgb(0xff, 0xc6, 0xc6, 0xc6));
            BackgroundCanvas.Height = 1;

            ((StackPanel)Content).Children.Add(BackgroundCanvas);
        }

        public String MenuGroupText
        {
            get
            {
                // A direct cast: a null Header gives null, while a non-string header throws
                // InvalidCastException.
                return (String)Header;
            }
            set
            {
                Header = value;
            }
        }

        public Binding MenuGroupTextBinding
        {
            get
            {
                return BindingOperations.GetBinding(this, HeaderProperty);
            }
            set
            {
                BindingOperations.SetBinding(this, HeaderProperty, value);
            }
        }

        public Boolean MenuGroupExpanded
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
        /// Adding the divider after the element keeps each element between two dividers and leaves
        /// a divider as the last child.
        /// </summary>
        public void InsertMenuElement(SideMenuElement MenuElement)
        {
            ((StackPanel)Content).Children.Add(MenuElement);

            InsertIconsIntoGroup();
        }

        public SideMenuElement GetFirstElement()
        {
            SideMenuElement ReturnValue = null;

            // Returns the first SideMenuElement child, or null when the group holds only dividers.
            foreach (Object MenuElementObject in ((StackPanel)Content).Children)
            {
                ReturnValue = MenuElementObject as SideMenuElement;
                if (ReturnValue != null)
                {
                    break;
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// index is zero-based over elements only; for index 1 with children divider, A, divider,
        /// B, divider, A raises the counter to 1 and B is returned.
        /// </summary>
        public SideMenuElement GetElementFromIndex(int index)
        {
            int ElementIndex = default(int);

            SideMenuElement ReturnValue = null;

            foreach (Object MenuElementObject in ((StackPanel)Content).Children)
            {
                ReturnValue = MenuElementObject as SideMenuElement;
                if (ReturnValue != null)
                {
                    if (ElementIndex == index)
                    {
                        break;
                    }
                    ElementIndex += 1;
                }
            }
            // A negative or too-large index ends the loop on the final divider, whose as-cast is
            // null, so null is returned.
            return ReturnValue;
        }

        public bool IsCompleted
        {
            get
            {
                return true;
            }
        }
    }
}
