using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Reflection;


namespace BIMCommonUtils.SideMenu
{
    /// <summary>
    /// Interaction logic for SideMenu.xaml
    /// </summary>
    public partial class SideMenu : UserControl
    {
        /// <summary>
        ///  This Event will be fired whenever a menu entry (at any level) gets selected. It will pass the parent menu entry.
        /// </summary>
        public static event EventHandler MenuEntrySelected;
        /// <summary>
        /// This event will be fired whenever a menu entry (at any level) gets selected. It will pass the selected menu entry.
        /// </summary>
        public static event EventHandler<SelectedItemEventArgs> ItemSelected;
        /// <summary>
        /// This property stores the currently selected menu item.
        /// </summary>
        public static Object CurrentItem { get { return currentItem; } }

        private MenuItemClicked menuItemSelected = null;
        /// <summary>
        /// Static, so the selection is shared by every SideMenu instance.
        /// </summary>
        private static Object currentItem;

        /// <summary>
        /// This Method gets called whenever a menu entry gets selected. It will fire the MenuEntrySelected Event of SideMenu.
        /// </summary>
        /// <param name="sender">The parent menu entry that was selected, whose MenuEntrySelected Event is being fired.</param>
        public static void OnMenuEntrySelected(SideMenuElement sender){
            if (SideMenu.MenuEntrySelected != null){
                // Listeners always receive null event arguments.
                SideMenu.MenuEntrySelected(sender, null);
            }
        }
        /// <summary>
        /// This method gets called whenever a menu entry (at any level) gets selected. It will fire the ItemSelected EventHandler of SideMenu.
        /// </summary>
        /// <param name="sender">The exact menu entry that was selected, whose ItemSelected Event is being fired.</param>
        public static void OnItemSelected(Object sender){
            // Kept before overwriting so listeners receive both the old and the new item.
            Object previousItem = currentItem;

            // A null sender leaves the selection unchanged but still raises ItemSelected with a
            // null new item.
            if (sender != null)
                currentItem = sender;

            if (SideMenu.ItemSelected != null)
                SideMenu.ItemSelected(sender, new SelectedItemEventArgs(previousItem, sender));
        }

        /// <summary>
        /// This method will select the passed item in the menu.
        /// </summary>
        /// <param name="itm">The item, that should become selected in the menu. <b>ATTENTION:</b> This item is not being automatically inserted into the menu tree! Prior usage of <c>SideMenu.InsertMenuGroup(SideMenuGroup MenuGroup)</c> is required to make the menu element visible inside the menu tree!</param>
        public static void SelectItem(Object itm){
            // Unlike OnItemSelected, this raises no event and also accepts null.
            currentItem = itm;
        }

        /// <summary>
        /// This methode creates a new SideMenu instance and initializes it.
        /// </summary>
        public SideMenu()
        {
            // Setting this flag makes the generated InitializeComponent return early, so the
            // markup is loaded only by the LoadComponent call below.
            this._contentLoaded = true;
            System.Reflection.AssemblyName assembly = GetType().Assembly.GetName();
            // Removes the assembly name from the type name and turns dots into slashes, e.g.
            // assembly "BIMCommonUtils" and type "BIMCommonUtils.SideMenu.SideMenu" give
            // "/SideMenu/SideMenu".
            string typePath = GetType().FullName.Replace(assembly.Name, null).Replace('.', '/');
            string path = (string.Format("/{0};v{1};component{2}.xaml",
                assembly.Name, assembly.Version, typePath));

            Application.LoadComponent(this, new Uri(path, UriKind.Relative));
            this.InitializeComponent();
        }
        /// <summary>
        /// The title of the menu.
        /// </summary>
        public string MenuTitle{
            // Returns null when the content is not a string, for example a bound non-string value.
            get { return MenuTitleLabel.Content as string; }
            set { MenuTitleLabel.Content = value; }
        }
        /// <summary>
        /// The text binding of the menu title.
        /// </summary>
        public Binding MenuTitleTextBinding {
            set { MenuTitleLabel.SetBinding(Label.ContentProperty, value); }
        }

        /// <summary>
        /// This property will return the parent menu item, whose child was selected. For root menu entries this should be the menu item itself.
        /// </summary>
        public MenuItemClicked MenuItemSelected{
            get { return menuItemSelected; }
            set { menuItemSelected = value; }
        }

        /// <summary>
        /// This methode inserts a new menu group into the menu.
        /// </summary>
        /// <param name="MenuGroup">The menu group that should be inserted into the menu.</param>
        public void InsertMenuGroup(SideMenuGroup MenuGroup)
        {
            ((StackPanel)((ScrollViewer)this.Content).Content).Children.Add(MenuGroup);
        }

        /// <summary>
        /// This methode clears the entire menu, including all events, which where attached to the menu elements.
        /// </summary>
        public void ClearMenu()
        {
            // Children are collected first because removing from the collection while enumerating
            // it throws.
            List<UIElement> elementsToRemove = new List<UIElement>();
            foreach (UIElement el in ((StackPanel)((ScrollViewer)this.Content).Content).Children)
            {
                // The title's Border is the only element kept, so the title survives clearing.
                if (el != MenuTitleLabel.Parent)
                    elementsToRemove.Add(el);
            }
            foreach (UIElement el in elementsToRemove)
            {
                ((StackPanel)((ScrollViewer)this.Content).Content).Children.Remove(el);
            }
        }
    }
}
