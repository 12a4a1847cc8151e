/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML
 * markup.
 */
namespace TabModule.SideMenu
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SheetPileWallCharacterystics.xaml
    /// </summary>
    public partial class SheetPileWallCharacterystics : UserControl
    {
        public SheetPileWallCharacterystics()
        {
            this.InitializeComponent();
        }
    }
}
