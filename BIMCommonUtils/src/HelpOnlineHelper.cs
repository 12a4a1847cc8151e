/*
 * Adds a help entry to a WPF menu: it finds a named item, tags it with a "(Coming Soon)" gesture
 * text and inserts a new first child whose click opens a help page built from the entry assembly's
 * name, major.minor version and current resource culture.
 */
using BIMCommonUtils.Resources;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace BIMCommonUtils
{
    public class HelpOnlineHelper
    {
        public static void InitializeHelpOnlineMenu(Menu menu, string helpMenuItemName)
        {
            const bool isActive = true;
            if (!isActive)
                return;

            if (menu == null)
                return;

            var baseHelpMenu = menu.FindName(helpMenuItemName) as MenuItem;
            // Returns silently when the name is absent or is not a MenuItem.
            if (baseHelpMenu == null)
                return;

            var headerItem = new MenuItem
                                     {
                                         Header = BIMImages.Help_Text
                                     };
            baseHelpMenu.InputGestureText = "(Coming Soon)";
            // The culture is read at click time, so later culture changes apply.
            headerItem.Click += CreateHelpClickHandler(() => CultureInfoResourceManager.CultureInfo);
            baseHelpMenu.Items.Insert(0, headerItem);
        }

        private static RoutedEventHandler CreateHelpClickHandler(Func<CultureInfo> getCulture)
        {
            return (sender, e) =>
            {
                // A null getter falls back to the UI culture.
                var currentCulture = getCulture != null ? getCulture() : CultureInfo.CurrentUICulture;
                var executingAssemblyName = Assembly.GetEntryAssembly().GetName();
                var key = executingAssemblyName.Name;
                var currentVersion = executingAssemblyName.Version.ToString(2);
                string link =
                string.Format(
                    @"https://docs.example/sapdocs/default/assembly/HelpSystem/HelpOnline.aspx?ProductName={0}&Version={1}&Language={2}&RS:Embed=true", key, currentVersion, currentCulture.Name);

                Process.Start(link);
            };
        }
    }
}
