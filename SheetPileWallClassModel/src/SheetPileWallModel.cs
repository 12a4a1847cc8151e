/*
 * Holds the whole input and output of a sheet pile wall calculation in one serializable object.
 * This includes soil data for the right and left sides, criteria, wall geometry, layers,
 * characteristic points, results, algorithm settings, metadata and displacement criteria. The
 * constructor creates each part as a new instance and then applies defaults through
 * InitDataWithDefaults, so a fresh model has no null parts. The properties only wrap the backing
 * fields, so an assignment replaces a whole part, and null is accepted.
 */
using ResultsModule;
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.CharacteristicPoints;
using SheetPileWallClassModel.Critria;
using SheetPileWallClassModel.Criteria;
using SheetPileWallClassModel.Geometry;
using SheetPileWallClassModel.HardCodedData;
using System;
using System.Collections.Generic;

namespace SheetPileWallClassModel
{
    /// <summary>
    /// Formatter-based serialization of this class also requires every referenced field type to be
    /// serializable.
    /// </summary>
    [Serializable]
    public class SheetPileWallModel
    {
        /// <summary>
        /// Each side of the wall has its own list, so soils on the right and left can be set
        /// independently.
        /// </summary>
        List<CalculationDataModel> soilsRight; 
        List<CalculationDataModel> soilsLeft;
        CalculationCriteria calculationCriteria;
        Geometry.Geometry wallGeometry;
        List<CharacteristicPoints.SoilLayer> layers;
        List<CharakteristicPoints.CharacteristicPoint> characteristicPoints;
        Results.SheetPileWallResult Result;
        AlgorithmSettings Settings;
        ProjectMetadata Meta;
        DisplacementCriteria displacementCriteria;

        public CalculationCriteria CalculationCriteria { get => calculationCriteria; set => calculationCriteria = value; }
        public Geometry.Geometry WallGeometry { get => wallGeometry; set => wallGeometry = value; }
        public List<CalculationDataModel> SoilsRight { get => soilsRight; set => soilsRight = value; }
        public List<CalculationDataModel> SoilsLeft { get => soilsLeft; set => soilsLeft = value; }
        public List<CharacteristicPoints.SoilLayer> Layers { get => layers; set => layers = value; }
        public List<CharakteristicPoints.CharacteristicPoint> CharacteristicPoints { get => characteristicPoints; set => characteristicPoints = value; }
        public Results.SheetPileWallResult Results { get => Result; set => Result = value; }
        public AlgorithmSettings AlgorithmSettings { get => Settings; set => Settings = value; }
        public ProjectMetadata Metadata { get => Meta; set => Meta = value; }
        public DisplacementCriteria DisplacementCriteria { get => displacementCriteria; set => displacementCriteria = value; }

        public SheetPileWallModel()
        {
            CalculationCriteria = new CalculationCriteria();
            CharacteristicPoints = new List<CharakteristicPoints.CharacteristicPoint>();
            Layers = new List<CharacteristicPoints.SoilLayer>();
            Results = new Results.SheetPileWallResult();
            SoilsRight = new List<CalculationDataModel>();
            SoilsLeft = new List<CalculationDataModel>();
            WallGeometry = new Geometry.Geometry();
            AlgorithmSettings = new AlgorithmSettings();
            Metadata = new ProjectMetadata();
            DisplacementCriteria = new DisplacementCriteria();
            SafetyFactorsCollections safetyFactorsCollections = new SafetyFactorsCollections();
            safetyFactorsCollections.InitElementsCollections();
            // This call must come after the parts are created, because it writes into
            // WallGeometry, CalculationCriteria and AlgorithmSettings.
            InitDataWithDefaults();
        }

        /// <summary>
        /// Calling this again resets only these seven values and leaves soils, layers, points and
        /// results untouched. It throws a NullReferenceException if WallGeometry,
        /// CalculationCriteria or AlgorithmSettings has been set to null.
        /// </summary>
        public void InitDataWithDefaults()
        {
            WallGeometry.WallProfile = Enums.WallProfiles.Anchored;
            CalculationCriteria.gammaW = 1;
            WallGeometry.gammawd = 10000;
            WallGeometry.BetaB = 1;
            WallGeometry.gammaM0 = 1;
            AlgorithmSettings.ConstructionElement = Enums.ConstructionTypes.PrestressedAncore;
            AlgorithmSettings.Approach = Enums.ComputationalApproach.DA2;
        }
    }
}
