/*
 * Blocks a mouse press on method B while the view model reports user soil within, showing an
 * information message instead. In every other case the press is left to go through.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GeoSoilDatabase.Resource;
using System.Windows.Interop;


namespace GeoSoilProfile
{
    public partial class GeoSoilMethodChooser : UserControl
    {
        public GeoSoilMethodChooser()
        {
            InitializeComponent();
        }
        private void rbnMethodB_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // With no GeoSoilViewModel as data context, the event is left as it is.
            if (!(this.DataContext is GeoSoilViewModel))
                return;

            if (((GeoSoilViewModel)this.DataContext).IsUserSoilWithin)
            {
                // Marking the press handled hides it from later handlers that skip handled events.
                e.Handled = true;
                System.Windows.MessageBox.Show(Strings.MethodBValidation, Strings.MessageBox_Information, MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }
            else
                e.Handled = false;
        }
    }
}
