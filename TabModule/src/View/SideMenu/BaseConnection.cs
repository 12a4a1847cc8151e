/*
 * Builds the side menu's start, data and results groups and turns clicks on their elements into
 * OnMenuItemSelected events carrying a SelectionTypes value. InstalizeIcons creates each group and
 * then fills it, so the group properties stay null until it has been called. The start element is
 * disabled and has no click handler, and each data element maps directly to one section. The
 * verification element first checks the clicked label's TabViewModel and, when results are not
 * enabled, sends the user back to the soil element instead of the report.
 */
using System.Windows.Input;

using BIMCommonUtils.SideMenu;

using TabModule.Resource;
using TabModule.ViewModel;
using TabModule.View.SideMenu.Enums;
using System.Windows;
namespace TabModule.View.SideMenu
{
    /// <summary>
    /// Builds the side menu groups (start, data and results) with their elements
    /// and raises OnMenuItemSelected when a menu element is clicked.
    /// </summary>
    public class BaseConnection
    {
        // events
        public event MenuItemSelectedEventHandler OnMenuItemSelected;
        /// <summary>
        /// Subscribers receive this instance as sender and the chosen section in the event args.
        /// </summary>
        public delegate void MenuItemSelectedEventHandler(object sender,SelectedMenuItemEventArgs e);

        // groups
        private SideMenuGroup _typeGroup;
        private SideMenuGroup _dataGroup;
        private SideMenuGroup _resultsGroup;

        public SideMenuGroup TypeGroup 
        {
            get { return _typeGroup; }
        }

        public SideMenuGroup DataGroup
        {
            get { return _dataGroup; }
        }

        public SideMenuGroup ResultsGroup
        {
            get { return _resultsGroup; }
        }

        /// <summary>
        /// Each group is assigned before its Initlialize method runs, because those methods insert
        /// into the field directly and would otherwise hit a null group. Calling this again
        /// replaces all three groups with new ones.
        /// </summary>
        public void InstalizeIcons()
        {
            _typeGroup = new SideMenuGroup();
            _typeGroup.MenuGroupText = CommonStrings.StartGroup;
            _typeGroup.IsExpanded = true;
            InitlializeStartGroup();

            _dataGroup = new SideMenuGroup();
            _dataGroup.MenuGroupText = CommonStrings.DataGroup;
            _dataGroup.IsExpanded = true;
            InitlializeDataGroup();

            _resultsGroup = new SideMenuGroup();
            _resultsGroup.MenuGroupText = CommonStrings.ResultsGroup;
            _resultsGroup.IsExpanded = true;
            InitlializeResultsGroup();
        }

        protected void InitlializeStartGroup()
        {
            SideMenuElement element;

            element = new SideMenuElement(false);
            element.IsCompleted = false;
            element.IsSelected = false;
            element.IsSubItem = false;
            element.MenuElementText = CommonStrings.SheetPileWallTypesTab;
            element.MenuElementImageSource = CommonImagesSources.GetSheetPileWallTypesIcon();
            // Disabled and given no click handler, so this element never raises an event.
            element.IsEnabled = false;
            _typeGroup.InsertMenuElement(element);
        }

        protected void InitlializeDataGroup()
        {
            SideMenuElement element;

            element = new SideMenuElement(false);
            element.IsCompleted = false;
            // The soil element is the only element created selected, and the results click handler
            // reselects it by index 0 when results are unavailable.
            element.IsSelected = true;
            element.IsSubItem = false;
            element.MenuElementText = CommonStrings.SoilTab;
            element.MenuElementImageSource = CommonImagesSources.GetSoilsIcon();
            element.MenuElementClick = delegate(object sender, MouseButtonEventArgs e)
            {

                // With no subscribers the event is null, so the click does nothing.
                if (OnMenuItemSelected != null)
                { OnMenuItemSelected(this, new SelectedMenuItemEventArgs(SelectionTypes.Soils)); }
            };
            _dataGroup.InsertMenuElement(element);

            element = new SideMenuElement(false);
            element.IsCompleted = false;
            element.IsSelected = false;
            element.IsSubItem = false;
            element.MenuElementText = CommonStrings.SheetPileWallCharacterysticsTab;
            element.MenuElementImageSource = CommonImagesSources.GetSheetPileWallCharacteristicsIcon();
            element.MenuElementClick = delegate(object sender, MouseButtonEventArgs e)
            {

                if (OnMenuItemSelected != null)
                { OnMenuItemSelected(this, new SelectedMenuItemEventArgs(SelectionTypes.SheetPileWallCharacterystics)); }
            };
            _dataGroup.InsertMenuElement(element);
        }

        protected void InitlializeResultsGroup()
        {
            SideMenuElement element;

            element = new SideMenuElement(false);
            element.IsCompleted = false;
            element.IsSelected = false;
            element.IsSubItem = false;
            element.MenuElementText = CommonStrings.VerificationTab;
            element.MenuElementImageSource = CommonImagesSources.GetVerificationIcon();
            element.MenuElementClick = delegate(object sender, MouseButtonEventArgs e)
            {
                    // A missing or non-TabViewModel DataContext is handled the same way as results
                    // being disabled.
                    TabViewModel data= (sender as System.Windows.Controls.Label).DataContext as TabViewModel;
                    if (data == null || !data.ResultsEnabled)
                    {
                        MessageBox.Show(Strings.WrongSoilDefinition, Strings.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                        // The event switches the content back to soils. The selection flags are
                        // then swapped by hand, so the soil element (the first in the data group)
                        // is highlighted and the verification element (the first in the results
                        // group) is not.
                        if (OnMenuItemSelected != null)
                        { OnMenuItemSelected(this, new SelectedMenuItemEventArgs(SelectionTypes.Soils)); }
                        (DataGroup.GetElementFromIndex(0) as SideMenuElement).IsSelected = true;
                        (ResultsGroup.GetElementFromIndex(0) as SideMenuElement).IsSelected = false;
                    }
                    else
                    { 
                        // Only a view model with ResultsEnabled set leads to the report.
                        if (OnMenuItemSelected != null)
                        { OnMenuItemSelected(this, new SelectedMenuItemEventArgs(SelectionTypes.Report)); }
                    }
            };
            _resultsGroup.InsertMenuElement(element);
        }
        
#region Initialization

        /// <summary>
        /// Does no setup; InstalizeIcons must be called before the group properties are used.
        /// </summary>
        public BaseConnection()
        {
        }
#endregion
    }
}
