/*
 * Shows a list of log entries and refills it whenever the DataContext changes. The context must be
 * an ordered sequence of LogItem; an empty sequence or any other value clears the list and the
 * tooltip. Otherwise the list is bound, scrolled to the last entry, and a LoggerControl showing
 * the same entries becomes the grid's tooltip.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BIMCommonUtils.Logger
{
    /// <summary>
    /// Interaction logic for MenuLoggerComponent.xaml
    /// </summary>
    public partial class MenuLoggerComponent : UserControl
    {
        public MenuLoggerComponent()
        {
            InitializeComponent();
            DataContextChanged += MenuLoggerComponent_DataContextChanged;
        }

        protected void MenuLoggerComponent_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // Any other DataContext type gives null here and leads to the cleared view.
            var items = this.DataContext as IOrderedEnumerable<LogItem>;
            bool no_items;
            
            if (items == null || items.Count() <= 0) {
                no_items = true;
            } else {
                no_items = false;
            }
            if (no_items) {
                this.GRID.ToolTip = default(string);
                log.ItemsSource = null;
                return;
            }
            log.ItemsSource = items;
            try {
                // Any exception from scrolling is swallowed so the tooltip below is still set.
                log.ScrollIntoView(items.Last());
            } catch {
            }
            var menu = new LoggerControl();
            menu.DataContext = items;
            GRID.ToolTip = menu;
        }
    }
}
