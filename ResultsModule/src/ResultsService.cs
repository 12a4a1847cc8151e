/*
 * Builds the soil layer list of the wall from the initialized soils of the shared soil profile. A
 * soil crossed by the water level is split there, and saturated layers get a buoyant unit weight.
 * CalculateResults and ResetSoilCollectionData both clear and refill the same collection, so bound
 * views keep one list object. The stiffness lists start empty and are created on first read, and
 * the pile list holds the one shared pile model.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GeoSoilDatabase.DB;
using GeoSoilProfile;
using GeoSoilProfile.SoilViewer;
using ResultsModule.Component;

namespace ResultsModule
{
    [Serializable]
    public class ResultsService : IResultsService
    {
        private IGeoDataService geoDataService;
        private ObservableCollectionExtended<CalculationDataModel> calculatedResults = new ObservableCollectionExtended<CalculationDataModel>();
        // KResults is not serializable: the lists are made again after a project is opened.
        [NonSerialized] private ObservableCollection<KResults> kxResultsUpper;
        [NonSerialized] private ObservableCollection<KResults> kxResultsLower;
        [NonSerialized] private ObservableCollection<KResults> ktResultsUpper;
        [NonSerialized] private ObservableCollection<KResults> ktResultsLower;
        /// <summary>
        /// GetPileModel returns the same instance on every call, so every holder of this list edits
        /// the one pile model.
        /// </summary>
        private ObservableCollection<PileDataModel> pileParameters = new ObservableCollection<PileDataModel> { PileDataModel.GetPileModel() };

        public ResultsService(IGeoDataService geoDataService)
        {
            this.geoDataService = geoDataService;
        }

        public IGeoDataService GetGeoDataService { get { return geoDataService; } }
        public ObservableCollectionExtended<CalculationDataModel> CalculatedResults { get { return calculatedResults; } }
        /// <summary>
        /// True when at least one soil of the profile is initialized; an empty profile gives false.
        /// </summary>
        public bool IsAnySoil { get { return geoDataService.GetCollection().Any(soil => soil.IsInitialized); } }

        /// <summary>
        /// Stiffness results of the pile screens; this program computes none, so they stay empty.
        /// </summary>
        public ObservableCollection<KResults> KxResults { get { return kxResultsUpper ?? (kxResultsUpper = new ObservableCollection<KResults>()); } }
        /// <summary>
        /// Each stiffness list is created on first read, also after deserialization has left its
        /// field null.
        /// </summary>
        public ObservableCollection<KResults> kxResults { get { return kxResultsLower ?? (kxResultsLower = new ObservableCollection<KResults>()); } }
        public ObservableCollection<KResults> KtResults { get { return ktResultsUpper ?? (ktResultsUpper = new ObservableCollection<KResults>()); } }
        public ObservableCollection<KResults> ktResults { get { return ktResultsLower ?? (ktResultsLower = new ObservableCollection<KResults>()); } }
        public ObservableCollection<PileDataModel> PileParameters { get { return pileParameters; } }

        /// <summary>
        /// One layer for each soil of the profile, top down; a soil that the water level (WaterLevel,
        /// when IsWaterPresent) crosses gives a dry layer above it and a saturated one below, both
        /// with the soil's number. The last layer reaches down without end.
        /// </summary>
        public void CalculateResults()
        {
            // Levels are compared as positive depths, so a negative WaterLevel and soil levels
            // match in sign.
            double waterLevel = Math.Abs(geoDataService.WaterLevel);
            bool isWaterPresent = geoDataService.IsWaterPresent;
            int soilNumber = 0;

            // Cleared first, so each call replaces the layers instead of adding to them.
            calculatedResults.Clear();
            foreach (GeoSoilDataModel soil in geoDataService.GetCollection().Where(soil => soil.IsInitialized))
            {
                soilNumber++;
                double top = Math.Abs(soil.Ztop);
                double bottom = soil.IsLastLayer ? double.PositiveInfinity : Math.Abs(soil.Z);

                // Water at 3 and a soil from 1 to 5 give a dry layer Z = -1, H = 2 and a saturated
                // one Z = -3, H = 2. A soil ending exactly at the water level stays whole and dry,
                // while one starting at it is saturated. For the last layer the saturated part has
                // infinite height.
                if (isWaterPresent && top < waterLevel && bottom > waterLevel)
                {
                    AddLayer(soil, soilNumber, false, top, waterLevel - top);
                    AddLayer(soil, soilNumber, true, waterLevel, bottom - waterLevel);
                }
                else
                {
                    // With no water every layer is dry.
                    AddLayer(soil, soilNumber, isWaterPresent && top >= waterLevel, top, bottom - top);
                }
            }
        }

        public void ResetSoilCollectionData()
        {
            CalculateResults();
        }

        private void AddLayer(GeoSoilDataModel soil, int soilNumber, bool isSaturated, double top, double height)
        {
            // LayerNumber counts the layers added so far, so the two halves of a split soil get
            // consecutive numbers such as 1 and 2. LayerNumberDesignation keeps the soil number
            // "1" for both. Fi is turned from radians to degrees, so 0.5236 gives 30.
            var layer = new CalculationDataModel(isSaturated)
            {
                Z = -top,
                H = height,
                Color = soil.G_Color,
                GammaD = soil.G_GammaD,
                GammaS = soil.G_GammaS,
                IsCohesive = soil.G_IsCohesive,
                IdIl = soil.G_IDIL,
                Symbol = soil.G_Symbol,
                Zc = soil.G_Zc,
                E0 = soil.G_Eo,
                T0 = soil.G_CapacityT,
                Ident = soil.GUID,
                Ni = soil.G_Ni,
                MoistureType = soil.G_MoistureType,
                Consolidation = soil.G_Consolid,
                C = soil.G_Cu,
                Fi = soil.G_FiU * 180 / Math.PI,
                LayerName = soil.G_Name,
                M0 = soil.G_Mo,
                Q0 = soil.G_CapacityQ,
                LayerNumber = calculatedResults.Count + 1,
                LayerNumberDesignation = soilNumber.ToString()
            };

            // Buoyant weight below the water level, from the porosity n = (γs - γd) / γs and γw = 10000.
            if (isSaturated)
            {
                // Since 1 - n equals γd / γs, γs = 26500 and γd = 16000 give n ≈ 0.396 and γ' ≈
                // 0.604 × 16500 ≈ 9962.
                double n = (layer.GammaS - layer.GammaD) / layer.GammaS;
                layer.GammaPrim = (1 - n) * (layer.GammaS - 10000);
            }
            calculatedResults.Add(layer);
        }
    }
}
