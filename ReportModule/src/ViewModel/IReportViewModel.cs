using ReportModule.View;

namespace ReportModule.ViewModel
{
    public interface IReportViewModel
    {
        IReportView CurrentView { get; set; }

        /// <summary>
        /// Builds the report again from the current project.
        /// </summary>
        void PrepareReport();
    }
}
