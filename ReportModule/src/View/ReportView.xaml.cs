using System.Windows;
using System.Windows.Controls;
using ReportModule.ViewModel;

namespace ReportModule.View
{
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    public partial class ReportView : UserControl, IReportView
    {
        public ReportView()
        {
            InitializeComponent();
            // The report is prepared each time the view is shown, so it follows the current project.
            IsVisibleChanged += ReportView_IsVisibleChanged;
        }

        private void ReportView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue && CurrentViewModel != null)
            {
                CurrentViewModel.PrepareReport();
            }
        }

        public IReportViewModel CurrentViewModel
        {
            get => DataContext as IReportViewModel;
            set => DataContext = value;
        }
    }
}
