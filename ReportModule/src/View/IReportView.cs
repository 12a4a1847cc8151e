/*
 * Gives a view model a slot to attach itself to the view.
 */
using ReportModule.ViewModel;

namespace ReportModule.View
{
    public interface IReportView
    {
        IReportViewModel CurrentViewModel { get; set; }
    }
}
