using System.ComponentModel;
using System.Windows.Documents;
using GeoSoilProfile;
using ResultsModule;
using SheetPileWallModule;

namespace ReportModule
{
    /// <summary>
    /// Builds the report of the project in the printout language and saves it as RTF.
    /// </summary>
    public interface IReportService : INotifyPropertyChanged
    {
        void PrepareReports(bool isForSave);

        void Save();

        FlowDocument ReportDocument { get; set; }

        IGeoDataService GeoDataService { get; }

        ISheetPileWallService SheetPileWallService { get; set; }

        IResultsService ResultsService { get; set; }
    }
}
