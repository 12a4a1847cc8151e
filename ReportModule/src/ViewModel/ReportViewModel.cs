/*
 * Connects the report view to the report service. It attaches itself as the view's model and
 * forwards the service's change notifications. It also has the service rebuild the report when the
 * view is shown, or when a control update arrives while the view is visible.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using GeoCommonUtils;
using GeoCommonUtils.ControlUpdate;
using ReportModule.View;

namespace ReportModule.ViewModel
{
    /// <summary>
    /// Shows the report that the service prepares and saves it; saving waits for a prepared report.
    /// A report on screen is prepared again when the project or its results change.
    /// </summary>
    public class ReportViewModel : INotifyPropertyChanged, IReportViewModel, IControlUpdate
    {
        private readonly IReportService reportService;
        private readonly RelayCommand saveCommand;
        private IReportView currentView;

        public ReportViewModel(IReportView view, IReportService reportService)
        {
            this.reportService = reportService;
            // Save stays disabled until the service has produced a ReportDocument.
            this.saveCommand = new RelayCommand(this.reportService.Save, () => this.ReportDocument != null);
            this.reportService.PropertyChanged += this.ReportService_PropertyChanged;
            this.CurrentView = view;
            // The view stores this as its data context, so later visibility changes of the view
            // call PrepareReport on this object.
            this.currentView.CurrentViewModel = this;
            GeoCommonUtils.ControlUpdate.ControlUpdate.Add(this);
        }

        public void ControlUpdate()
        {
            // A report out of sight is prepared when its view is shown.
            if ((this.currentView as UIElement)?.IsVisible == true)
            {
                this.PrepareReport();
            }
        }

        private void ReportService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are forwarded unchanged, so a change of the service's ReportDocument
            // reaches bindings on this ReportDocument.
            this.OnPropertyChanged(e.PropertyName);
            // CanExecute is asked again after every service change, which enables Save once a
            // document exists.
            this.saveCommand.RaiseCanExecuteChanged();
        }

        public FlowDocument ReportDocument
        {
            get { return this.reportService.ReportDocument; }
        }

        public ICommand SaveCommand
        {
            get { return this.saveCommand; }
        }

        public void PrepareReport()
        {
            this.reportService.PrepareReports(false);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            // A null property name, which would mean every property changed, is not raised.
            if (propertyName != null && this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public IReportView CurrentView { get { return this.currentView; } set { this.currentView = value; } }
    }
}
