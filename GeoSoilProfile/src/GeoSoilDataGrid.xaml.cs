using System.Windows.Controls;

namespace GeoSoilProfile
{
    /// <summary>
    /// The layer table of the soil profile.
    /// </summary>
    public partial class GeoSoilDataGrid : UserControl
    {
        public GeoSoilDataGrid()
        {
            InitializeComponent();
        }
    }
}
