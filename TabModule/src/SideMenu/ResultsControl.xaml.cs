namespace TabModule.SideMenu
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ResultsControl.xaml
    /// </summary>
    public partial class ResultsControl : UserControl
    {
        public ResultsControl()
        {
            this.InitializeComponent();
        }
    }
}
