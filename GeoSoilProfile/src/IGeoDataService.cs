/*
 * Describes the shared data service behind the soil profile. It exposes the soil data collection,
 * a strata list, and settings for drawing, interpolation, settlement, water levels and database
 * language. Because it extends INotifyPropertyChanged, bound views can follow changes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Collections.ObjectModel;
using GeoSoilDatabase.DB;
using GeoSoilProfile.SoilViewer;
using System.Windows.Threading;
using GeoCommonUtils;
using BIMCommonUtils;

namespace GeoSoilProfile
{
    public interface IGeoDataService : INotifyPropertyChanged
    {
        ObservableCollection<GeoSoilDataModel> GetCollection();
        ObservableCollection<int> StrataList { get; }
        /// <summary>
        /// Returns an ObservableCollection&lt;int&gt; of the same kind as StrataList.
        /// </summary>
        ObservableCollection<int> RefreshStrataList();
        bool IsDrawingDisabled { get; set; }
        bool IsInterpolationDefinedByUser { get; set; }
        bool IsWaterPresent { get; set; }
        bool IsWater2Present { get; set; }
        bool IloscOsiadajacychChecked { get; set; }

        int ActiveViewerId { get; set; }
        int SelectedProfile { get; set; }
        int IloscOsiadajacych { get; set; }

        double InterpolationLevel { get; set; }
        double MinimumScale { get; set; }
        double WaterLevel { get; set; }
        double Water2Level { get; set; }

        ObservableCollection<GeoSoilDataModel> DataTestCollection { get; set; }
        bool ObColl_Move_SLWorkaround { get; set; }

        /// <summary>
        /// Takes the concrete GeoDataService class rather than this interface, so callers need that
        /// class to copy a selection.
        /// </summary>
        void CopySelected(GeoDataService geoDataService);
        /// <summary>
        /// Public on the interface so code outside an implementation can raise PropertyChanged for
        /// a named property.
        /// </summary>
        void OnPropertyChanged(string propertyName);
        GeoSoilDatabase.LocalizationNameEnum DatabaseLanguage { get; set; }
    }
}
