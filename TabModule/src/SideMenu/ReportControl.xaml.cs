namespace TabModule.SideMenu
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ReportControl.xaml
    /// </summary>
    public partial class ReportControl : UserControl
    {
        public ReportControl()
        {
            this.InitializeComponent();
        }
    }
}
