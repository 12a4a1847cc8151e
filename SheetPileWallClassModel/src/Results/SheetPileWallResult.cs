using System;
using System.Collections.ObjectModel;
using GeoSoilDatabase.DB;

namespace SheetPileWallClassModel.Results
{
    /// <summary>
    /// The results of the analysis: embedment length t, anchor force Sd, net force RjGk, the
    /// steel stress and the section modulus the maximum moment needs, with the soils they came
    /// from.
    /// </summary>
    [Serializable]
    public class SheetPileWallResult
    {
        public double t { get; set; }
        public double RjGk { get; set; }
        public double Sd { get; set; }
        public double Stress { get; set; }
        public double Wmin { get; set; }
        public bool IsWallWellChosen { get; set; }
        public double Ephd { get; set; }
        public double RBd { get; set; }
        public SheetPileWallPartialResult PartialResults { get; set; }

        /// <summary>
        /// The soil profile's layers as entered, before the water and excavation splits.
        /// </summary>
        public ObservableCollection<GeoSoilDataModel> BaseSoils { get; set; }

        public SheetPileWallResult()
        {
            PartialResults = new SheetPileWallPartialResult();
            BaseSoils = new ObservableCollection<GeoSoilDataModel>();
        }
    }
}
