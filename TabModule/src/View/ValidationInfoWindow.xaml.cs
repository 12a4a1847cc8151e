/*
 * Sets up a validation message dialog that puts keyboard focus on its OK button and shows stock
 * system icons, the error icon inside the window and the warning icon as its title-bar icon.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Drawing;

namespace TabModule.View
{    
    public partial class ValidationInfoWindow : Window
    {
        #region Constructor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ValidationInfoWindow()
        {
            InitializeComponent();
            ((Button)OKButton).Focus();
            // Int32Rect.Empty converts the whole icon, and empty size options keep its native
            // size.
            ErrorImage.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Error.Handle, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            this.Icon = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Warning.Handle, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }

        #endregion

    }
}
