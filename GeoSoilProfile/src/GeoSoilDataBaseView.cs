/*
 * Shows a modal soil-database chooser window whose data grid, soilsLocalBase, treats a
 * double-click on any row like pressing OK. The constructor sets owner and placement, then builds
 * the XAML content. LoadingRow subscribes each row as it is created and records it in a list.
 * OnClosing walks that list to unsubscribe every row before releasing it. ShowDialog scrolls the
 * current selection into view before showing the window modally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Threading;

using GeoSoilDatabase;


namespace GeoSoilProfile
{
    /// <summary>
    /// GeoSoilDataBaseView.xaml
    /// </summary>
    public partial class GeoSoilDataBaseView : Window
    {
        /// <summary>
        /// Rows already subscribed to RowMouseDoubleClick; set to null in OnClosing.
        /// </summary>
        private List<DataGridRow> dataGridRowsList;

        public GeoSoilDataBaseView()
        {
            dataGridRowsList = new List<DataGridRow>();
            ApplyViewSettings(this);
            InitializeComponent();
            
        }

        /// <summary>
        /// The chooser is a dialog of the program's window: centred on it and kept out of the task
        /// bar.
        /// </summary>
        private static void ApplyViewSettings(Window window)
        {
            if (Application.Current != null && Application.Current.MainWindow != window)
                window.Owner = Application.Current.MainWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.ShowInTaskbar = false;
        }

        protected void LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (!dataGridRowsList.Contains(e.Row))
            {
                dataGridRowsList.Add(e.Row);
                // Rows can be recycled and loaded again, so each row is listed and subscribed only
                // once.
                dataGridRowsList.Last().MouseDoubleClick += new MouseButtonEventHandler(RowMouseDoubleClick);
            }
        }
        protected void RowMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Reuses the OK button's command, so a double-click behaves exactly like pressing OK;
            // marking the event handled stops it from travelling further.
            OKButton.Command.Execute(null);
            e.Handled = true;
        }
        /// <summary>
        /// Hides Window.ShowDialog rather than overriding it, so calls made through a Window
        /// reference skip the scroll.
        /// </summary>
        public void ShowDialog()
        {
            if (soilsLocalBase.SelectedItem != null)
            {
                soilsLocalBase.ScrollIntoView(soilsLocalBase.SelectedItem);
            }
            base.ShowDialog();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            foreach (DataGridRow R in dataGridRowsList)
            {
                // A new delegate instance still removes the handler, because delegates compare
                // equal by target and method.
                R.MouseDoubleClick -= new MouseButtonEventHandler(RowMouseDoubleClick);
            }
            dataGridRowsList.Clear();
            dataGridRowsList = null;
            base.OnClosing(e);
        }
    }
}
