/*
 * Hosts the tab strip as a user control whose DataContext doubles as its view model, so assigning
 * CurrentViewModel rebinds the XAML. TabControlIndex reads and drives the named TabControl's
 * selection, and TabControlItems exposes the default collection view built over that control's
 * items once the markup has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using TabModule.ViewModel;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Data;

namespace TabModule.View
{
    /// <summary>
    /// Widok obsługujący wyświetlanie przełączania zakładek w aplikacji
    /// </summary>
    
    public partial class TabView : UserControl, ITabView
    {
        #region Properties

        public ITabViewModel CurrentViewModel
        {
            // The "as" cast yields null whenever the DataContext is not an ITabViewModel.
            get { return base.DataContext as ITabViewModel; }
            set { base.DataContext = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>

        public TabView()
        {

            InitializeComponent();

            // Get the ICollectionView from the TabControl.

            _tabControlItems = CollectionViewSource.GetDefaultView(tabControlxxx.Items);

            _mouseEventArgs.RoutedEvent = Mouse.PreviewMouseDownEvent;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Przełączenie się do wybranej zakładki
        /// </summary>
        public int TabControlIndex
        {
            get { return this.tabControlxxx.SelectedIndex; }
            set
            {
                // Skipping an equal index avoids re-raising selection changes; any other value
                // must lie within Items or the indexer throws.
                if(this.tabControlxxx.SelectedIndex != value)
                    this.tabControlxxx.SelectedItem = tabControlxxx.Items[value];
            }
        }

        private ICollectionView _tabControlItems;

        public ICollectionView TabControlItems
        {
            get { return _tabControlItems; }

            set { }
        }

        public void RefreshItems()
        {
        }

        #endregion


        private MouseButtonEventHandler _onPreviewMouseDownHandler;
        /// <summary>
        /// Prebuilt left-button arguments with a zero timestamp, whose RoutedEvent is set to
        /// PreviewMouseDown in the constructor.
        /// </summary>
        private MouseEventArgs _mouseEventArgs = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
    }
}
