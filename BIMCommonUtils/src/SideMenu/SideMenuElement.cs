/*
 * A WPF control for one menu entry: a 16×16 image next to a label, laid out in a horizontal stack
 * panel. Releasing the left button on the label, while the control is enabled, does three things
 * in order. It clears selection on sibling entries in the parent panel, selects this entry, and
 * calls SideMenu's two static notifications. Last, it invokes the assigned MenuElementClick
 * handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BIMCommonUtils.SideMenu
{
    /// <summary>
    /// Called when a menu entry is clicked.
    /// </summary>
    public delegate void MenuItemClicked(object sender, EventArgs e);

    /// <summary>
    /// One entry of a SideMenuGroup: an icon and a text; a click selects it and calls MenuElementClick.
    /// </summary>
    public class SideMenuElement : UserControl
    {
        private readonly Image menuImage = new Image();
        private readonly Label menuLabel = new Label();
        private MouseButtonEventHandler menuElementClick;
        private bool isSelected;

        public SideMenuElement(bool isSubItem)
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            menuImage.Width = 16;
            menuImage.Height = 16;
            panel.Children.Add(menuImage);
            panel.Children.Add(menuLabel);
            Content = panel;
            IsSubItem = isSubItem;
            // Only the label is wired, so clicks on the image or the empty background do not
            // select the entry.
            menuLabel.MouseLeftButtonUp += OnClick;
        }

        public bool IsCompleted { get; set; }

        public bool IsSubItem
        {
            // The sub-item flag is stored only as the label's left margin, so any other margin set
            // on the label changes what this reports.
            get { return menuLabel.Margin.Left > 0; }
            set { menuLabel.Margin = new Thickness(value ? 16 : 0, 0, 0, 0); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                Background = value ? new SolidColorBrush(Color.FromArgb(0xff, 0xc6, 0xc6, 0xc6)) : Brushes.Transparent;
            }
        }

        public string MenuElementText
        {
            // Yields null when the label holds non-string content.
            get { return menuLabel.Content as string; }
            set { menuLabel.Content = value; }
        }

        public ImageSource MenuElementImageSource
        {
            get { return menuImage.Source; }
            set { menuImage.Source = value; }
        }

        public MouseButtonEventHandler MenuElementClick
        {
            get { return menuElementClick; }
            set { menuElementClick = value; }
        }

        private void OnClick(object sender, MouseButtonEventArgs e)
        {
            // A disabled entry ignores the click entirely, with no selection change and no
            // notifications.
            if (!IsEnabled)
                return;
            // Clearing the siblings first leaves this the only selected entry in the panel;
            // children of other types are skipped.
            if (Parent is Panel panel)
            {
                foreach (object element in panel.Children)
                    if (element is SideMenuElement other)
                        other.IsSelected = false;
            }
            IsSelected = true;
            SideMenu.OnMenuEntrySelected(this);
            SideMenu.OnItemSelected(this);
            // The handler receives the label, not this control, as sender.
            if (menuElementClick != null)
                menuElementClick(sender, e);
        }
    }
}
