/*
 * Side-menu soils panel that runs SpecialInit on the shared Fundament design logic each time it is
 * loaded.
 */
using System.Windows;
using System.Windows.Controls;
using GeoSoilDatabase;
using GeoSoilProfile;

namespace TabModule.View.SideMenu
{
    public partial class SoilsControl
    {
        public SoilsControl()
        {
            InitializeComponent();

            Loaded += (s, e) => Fundament.Instance.DesignLogic.SpecialInit();
        }
    }
}
