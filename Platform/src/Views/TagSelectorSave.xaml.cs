/*
 * Only loads its XAML-defined layout and adds no behaviour of its own beyond initialization.
 */
using System.Windows;
using System.Windows.Controls;

namespace Platform.Views
{
    /// <summary>
    /// Interaction logic for TagSelectorSave.xaml
    /// </summary>
    internal partial class TagSelectorSave : System.Windows.Controls.UserControl
    {
        public TagSelectorSave()
        {
            InitializeComponent();
        }
    }
}
