/*
 * Hosts a side menu and swaps the single visible content panel to match the chosen menu item. The
 * constructor fills the menu from a BaseConnection, subscribes to its selection event, creates one
 * instance of each content control and wraps five of them in a CollectionView exposed as
 * TabControlItems. On each selection the handler clears the panel, adds the matching control and
 * moves both TabControlIndex and the collection's current item to it. The soils control is shown
 * at start-up, while TabControlIndex stays 0 until the first selection arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Data;
using BIMCommonUtils.SideMenu;
using TabModule.ViewModel;
using TabModule.Resource;
using TabModule.View.SideMenu.Enums;
using TabModule.SideMenu;
using BIMCommonUtils.Resources;
using Unity;

namespace TabModule.View.SideMenu
{
    /// <summary>
    /// Interaction logic for SideMenuView.xaml.
    /// </summary>
    public partial class SideMenuView : UserControl, ITabView
    {
        #region Fields

        private SheetPileWallTypesControl _sheetPileWallTypesControl;
        private SheetPileWallCharacterystics _sheetPileWallCharacterystics;
        private SoilsControl _soilsControl;
        private ResultsControl _resultsControl;
        private ReportControl _reportControl;
        private UnitsControl _unitsControl;
        private int _tabControlIndex;
        private ICollectionView _tabControlItems;

        #endregion
        
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public SideMenuView()
        {
            InitializeComponent();

            CultureInfoResourceManager.CultureInfoChanged += delegate { };

            BaseConnection connection = new BaseConnection();
            // Icons are set up on the connection before its groups are inserted into the menu, and
            // the handler is attached only after the menu is filled.
            connection.InstalizeIcons();
            InitializeSideMenu(connection);
            connection.OnMenuItemSelected += TabControler_MenuItemSelected;

            _sheetPileWallTypesControl = new SheetPileWallTypesControl();
            _soilsControl = new SoilsControl();
            _sheetPileWallCharacterystics = new SheetPileWallCharacterystics();
            _resultsControl = new ResultsControl();
            _reportControl = new ReportControl();
            _unitsControl = new UnitsControl();

            var sideMenuItems = new List<UserControl>();

            #region TabControler initialization

            // The order of these adds fixes each control's position in the collection: types 0,
            // soils 1, characteristics 2, results 3, report 4, the same numbers the selection
            // handler assigns to TabControlIndex.
            sideMenuItems.Add(_sheetPileWallTypesControl);
            sideMenuItems.Add(_soilsControl);
            sideMenuItems.Add(_sheetPileWallCharacterystics);
            sideMenuItems.Add(_resultsControl);
            sideMenuItems.Add(_reportControl);

            var collection = sideMenuItems;
            _tabControlItems = new CollectionView(collection);

            #endregion

            #region Sidemenu initialization

            // The soils control is placed directly into the panel, so no selection event is raised
            // for this first display.
            MainControler.Children.Add(_soilsControl);

            sideMenu1.MenuTitle = CommonStrings.MenuDescription;

            #endregion
        }

        #endregion

        #region SideMenuView tab settings

        private void InitializeSideMenu(BaseConnection connection)
        {
            // Clearing first keeps groups from stacking up if the menu already holds items.
            sideMenu1.ClearMenu();
            sideMenu1.InsertMenuGroup(connection.TypeGroup);
            sideMenu1.InsertMenuGroup(connection.DataGroup);
            sideMenu1.InsertMenuGroup(connection.ResultsGroup);
        }

        private void TabControler_MenuItemSelected(object sender, SelectedMenuItemEventArgs e)
        {
            // Emptying the panel first leaves exactly one control shown; a selection matched by no
            // case leaves the panel empty with the index and current item unchanged.
            MainControler.Children.Clear();

            System.Windows.Input.Cursor cursor = this.Cursor;

            switch (e.CurrentSelection)
            {
                case SelectionTypes.Soils:
                    TabControlIndex = 1;
                    MainControler.Children.Add(_soilsControl);
                    // MoveCurrentTo locates the control by reference in the collection, so
                    // choosing Soils sets index 1 and current position 1 together.
                    TabControlItems.MoveCurrentTo(_soilsControl);
                    break;
                case SelectionTypes.SheetPileWallTypes:
                    TabControlIndex = 0;
                    MainControler.Children.Add(_sheetPileWallTypesControl);
                    TabControlItems.MoveCurrentTo(_sheetPileWallTypesControl);
                    break;
                case SelectionTypes.SheetPileWallCharacterystics:
                    TabControlIndex = 2;
                    MainControler.Children.Add(_sheetPileWallCharacterystics);
                    TabControlItems.MoveCurrentTo(_sheetPileWallCharacterystics);
                    break;
                case SelectionTypes.Results:
                    TabControlIndex = 3;
                    MainControler.Children.Add(_resultsControl);
                    TabControlItems.MoveCurrentTo(_resultsControl);
                    break;
                case SelectionTypes.Report:
                    TabControlIndex = 4;
                    MainControler.Children.Add(_reportControl);
                    TabControlItems.MoveCurrentTo(_reportControl);
                    break;
                default:
                    break;
            }

            this.Cursor = cursor;
        }

        #endregion
        
        #region ITabView Members

        /// <summary>
        /// Current ViewModel.
        /// </summary>
        public ITabViewModel CurrentViewModel
        {
            // Returns null whenever the DataContext is not an ITabViewModel, because of the as
            // cast.
            get { return this.DataContext as ITabViewModel; }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// Index of tab control
        /// </summary>
        public int TabControlIndex
        {
            get { return _tabControlIndex; }
            set { _tabControlIndex = value; }
        }


        /// <summary>
        /// Collection of tab items
        /// </summary>
        public ICollectionView TabControlItems
        {
            get { return _tabControlItems; }
            // A replacement collection must contain these same control instances, or MoveCurrentTo
            // in the handler finds no match and returns false.
            set { _tabControlItems = value; }
        }

        #endregion

        /// <summary>
        /// Refreshes the view.
        /// </summary>
        public void RefreshItems()
        {
        }
    }
}
