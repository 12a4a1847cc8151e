/*
 * Turns the soil profile into two lists of calculation layers, one for each side of a sheet pile
 * wall, and then runs the wall calculation. Calculate copies the water settings into the wall
 * geometry and takes the results service's layers as the display list. It then calls SplitSoils,
 * which builds the left list from the raw profile and the right list from the results service.
 * Both lists are cut at Z0 and at the water levels with ApplySplittingLayer and stored in the
 * model. The left side uses the second water level and the right side the first. The model and the
 * engine live in Application.Current.Properties under string keys and are looked up there when
 * used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using SheetPileWallClassModel;
using GeoCommonUtils;
using GeoSoilDatabase.DB;
using BIMCommonUtils;
using System.Windows;
using SheetPileWallModule.ViewModel;
using ResultsModule;
using ResultsModule.Component;
using GeoSoilProfile;

namespace SheetPileWallModule
{
    public class SheetPileWallService : ISheetPileWallService
    {
        private SheetPileWallModel _sheetPileWallModel;
        /// <summary>
        /// Reads and writes the shared application property on every access, so all holders of that
        /// key see the same model. A missing key or a value of another type reads as null.
        /// </summary>
        public SheetPileWallModel SheetPileWallModel
        {
            get { return Application.Current.Properties["SheetPileWallModel"] as SheetPileWallModel; }
            set { (Application.Current.Properties)["SheetPileWallModel"] = value; }
        }

        public SheetPileWallService()
        {
            _sheetPileWallModel = Application.Current.Properties["SheetPileWallModel"] as SheetPileWallModel;
        }

        /// <summary>
        /// SheetPileWallViewModel
        /// </summary>
        private ISheetPileWallViewModel _sheetPileWallViewModel;
        public ISheetPileWallViewModel SheetPileWallViewModel
        {
            get { return _sheetPileWallViewModel; }
            set { _sheetPileWallViewModel = value; }
        }


        private IResultsService _resultsService;
        public IResultsService ResultsService
        {
            get { return _resultsService; }
            set { _resultsService = value; }
        }

        /// <summary>
        /// Collection of soils result from calculation
        /// </summary>
        private ObservableCollectionExtended<CalculationDataModel> collectionData = new ObservableCollectionExtended<CalculationDataModel>();

        public ObservableCollectionExtended<CalculationDataModel> SoilCollectionDataLeft
        {
            get { return collectionData; }
            set { collectionData = value; }
        }

        /// <summary>
        /// Collection of soils result from calculation
        /// </summary>
        private ObservableCollectionExtended<CalculationDataModel> collectionDataRight = new ObservableCollectionExtended<CalculationDataModel>();

        public ObservableCollectionExtended<CalculationDataModel> SoilCollectionDataRight
        {
            get { return collectionDataRight; }
            set { collectionDataRight = value; }
        }

        /// <summary>
        /// Calculate sets this from the results service before SplitSoils runs. ApplySplittingLayer
        /// reads it to decide which layer is last, so it must be set before any split.
        /// </summary>
        private ObservableCollectionExtended<CalculationDataModel> collectionDataDisplay;

        public ObservableCollectionExtended<CalculationDataModel> SoilCollectionData
        {
            get { return collectionDataDisplay; }
            set { collectionDataDisplay = value; }
        }

        /// <summary>
        /// This and Z0 cast the view model to the concrete SheetPileWallViewModel, so both throw if
        /// no view model is set or another ISheetPileWallViewModel implementation is assigned.
        /// </summary>
        public double DepthExcavation
        {
            get { return ((ViewModel.SheetPileWallViewModel)SheetPileWallViewModel).DepthExcavation; }
        }

        public double Z0
        {
            get { return ((ViewModel.SheetPileWallViewModel)SheetPileWallViewModel).Z0; }
        }

        /// <summary>
        /// Returns null for layers that are not saturated. Otherwise it computes n = (GammaS -
        /// GammaD) / GammaS and returns (1 - n)(GammaS - gammaW). Example: GammaS 26000 and GammaD
        /// 16000 give n ≈ 0.385 and 0.615 × 16000 ≈ 9846. Since 1 - n equals GammaD / GammaS, a
        /// GammaS of zero yields NaN or infinity rather than an error.
        /// </summary>
        public double? CalculateGammaPrim(CalculationDataModel calculationDataModel)
        {
            double gammaS = calculationDataModel.GammaS;
            double gammaD = calculationDataModel.GammaD;
            double n = 0;
            double gammaPrim = 0;
            // gammaW is fixed here, so GammaS and GammaD must be on the same scale as this value.
            double gammaW = 10000;
            if (!calculationDataModel.IsSaturated) return null;
            n = (gammaS - gammaD) / gammaS;
            gammaPrim = (1 - n) * (gammaS - gammaW);
            return gammaPrim;
        }

        /// <summary>
        /// Picks a coefficient from a table keyed on IdIl, with separate bands for cohesive and
        /// non-cohesive soil. For cohesive soil the value falls as IdIl rises; for non-cohesive
        /// soil it rises with IdIl. Example: cohesive soil with IdIl 0.3 gives 0.35, non-cohesive
        /// soil with 0.3 also gives 0.35, and non-cohesive soil with 0.7 gives 0.65.
        /// </summary>
        public double CalculateFi(CalculationDataModel calculationDataModel)
        {
            double indeks = 0;
            indeks = calculationDataModel.IdIl;

            if (calculationDataModel.IsCohesive == true)
            {
                if (indeks <= 0)
                {
                    return 0.65;
                }
                else if (0 < indeks && indeks <= 0.25)
                {
                    return 0.45;
                }
                else if (0.25 < indeks && indeks <= 0.5)
                {
                    return 0.35;
                }
                else if (0.5 < indeks)
                {
                    return 0.3;
                }
            }
            else if (calculationDataModel.IsCohesive == false)
            {
                if (0.67 < indeks)
                {
                    return 0.65;
                }
                else if (0.33 < indeks && indeks <= 0.67)
                {
                    return 0.45;
                }
                else if (0.2 <= indeks && indeks <= 0.33)
                {
                    return 0.35;
                }
                else if (0.2 >= indeks)
                {
                    return 0.3;
                }

            }
            // Reached only when no branch above returns, for example when IdIl is NaN and every
            // comparison is false.
            return 0;
        }

        /// <summary>
        /// Builds one calculation layer per initialized soil, using the second water level as a
        /// positive depth. With water present, -Z - H and -Z (infinite for the last layer) are
        /// compared with that depth. Layers entirely on the shallow side get the false flag, layers
        /// on the deep side get the true flag, and a layer the depth cuts becomes two entries.
        /// Example: water level -3 with soil Z -5 and H 4 gives bounds 1 and 5, so the soil splits
        /// into a part of height 2 at Ztop and a part of height 2 at Z -3.
        /// </summary>
        public ObservableCollectionExtended<CalculationDataModel> SoilCollectionPreparation(ObservableCollection<GeoSoilDataModel> soilCollection)
        {
            double waterLevelSoilModel = ResultsService.GetGeoDataService.Water2Level;
            var isWaterPresent = ResultsService.GetGeoDataService.IsWater2Present;
            bool isChange = false;
            var soilSectionData = new ObservableCollectionExtended<CalculationDataModel>();
            // Negative levels are made positive so they compare directly with the depth bounds
            // built from -Z below.
            if (waterLevelSoilModel < 0)
            {
                waterLevelSoilModel = waterLevelSoilModel * -1;
            }
            foreach (var soil in soilCollection)
            {
                if (soil.IsInitialized == true)
                {
                    var soilCalculation = new CalculationDataModel();
                    if (isWaterPresent == true)
                    {
                        double layerBond = (soil.Z * -1) - soil.H;
                        double layerBond2 = soil.IsLastLayer ? Double.PositiveInfinity : (soil.Z * -1);
                        // A bound exactly equal to the water depth counts in this case only if
                        // both bounds reach it. A layer whose shallow bound equals the depth falls
                        // to the last branch, so every layer lands in one of the three cases.
                        if (layerBond <= waterLevelSoilModel && layerBond2 <= waterLevelSoilModel)
                        {
                            soilCalculation = new CalculationDataModel(false);
                            soilSectionData.Add(soilCalculation);
                        }
                        else if (layerBond < waterLevelSoilModel && layerBond2 > waterLevelSoilModel)
                        {
                            if (soilCalculation == null) soilCalculation = new CalculationDataModel();
                            // The two heights are the parts on either side of the water depth;
                            // together they equal the layer height unless the layer is last.
                            double upperLayerHeight = waterLevelSoilModel - layerBond;
                            double bottomLayerHeight = layerBond2 - waterLevelSoilModel;
                            #region data model initialization:
                            CalculationDataModel belowData = new CalculationDataModel(false)
                            {
                                Color = soil.G_Color,
                                GammaD = soil.G_GammaD,
                                GammaS = soil.G_GammaS,
                                IsCohesive = soil.G_IsCohesive,
                                IdIl = soil.G_IDIL,
                                Symbol = soil.G_Symbol,
                                Zc = soil.G_Zc,
                                T0 = soil.G_CapacityT,
                                Ident = soil.GUID,
                                Ni = soil.G_Ni,
                                MoistureType = soil.G_MoistureType,
                                LayerName = soil.G_Name,
                                M0 = soil.G_Mo,
                                Q0 = soil.G_CapacityQ,
                                Consolidation = soil.G_Consolid,
                                C = soil.G_Cu,
                                Fi = soil.G_FiU * 180 / Math.PI
                            };
                            soilSectionData.Add(belowData);
                            belowData.Z = soil.Ztop;
                            belowData.H = upperLayerHeight;
                            belowData.E0 = soil.G_Eo;
                            // LayerNumber is the 1-based position in the new list, read after Add
                            // so it includes this entry.
                            int index = soilSectionData.IndexOf(belowData) + 1;
                            belowData.LayerNumber = index;
                            belowData.LayerNumberDesignation = string.Format("{0}", index);
                            var aboveData = new CalculationDataModel(true)
                            {
                                Color = soil.G_Color,
                                GammaD = soil.G_GammaD,
                                GammaS = soil.G_GammaS,
                                IsCohesive = soil.G_IsCohesive,
                                IdIl = soil.G_IDIL,
                                Symbol = soil.G_Symbol,
                                Zc = soil.G_Zc,
                                T0 = soil.G_CapacityT,
                                Ident = soil.GUID,
                                Ni = soil.G_Ni,
                                MoistureType = soil.G_MoistureType,
                                LayerName = soil.G_Name,
                                M0 = soil.G_Mo,
                                Q0 = soil.G_CapacityQ,
                                Consolidation = soil.G_Consolid,
                                C = soil.G_Cu,
                                Fi = soil.G_FiU * 180 / Math.PI
                            };
                            soilSectionData.Add(aboveData);
                            aboveData.Z = waterLevelSoilModel * -1;
                            aboveData.H = soil.IsLastLayer ? Double.PositiveInfinity : bottomLayerHeight;
                            aboveData.E0 = soil.G_Eo;
                            int index2 = soilSectionData.IndexOf(aboveData) + 1;
                            aboveData.LayerNumber = index2;
                            // Decrementing gives the first half's position, so both halves of the
                            // split soil carry one designation.
                            aboveData.LayerNumberDesignation = string.Format("{0}", --index2);
                            // Once set, every later layer is designated one less than its
                            // position. This keeps designations aligned with the source soils
                            // despite the extra split entry.
                            isChange = true;
                            #endregion
                            // Skips the shared initialization below, since both halves are already
                            // filled and added.
                            continue;
                        }
                        else if (layerBond >= waterLevelSoilModel)
                        {
                            soilCalculation = new CalculationDataModel(true);
                            soilSectionData.Add(soilCalculation);
                        }
                    }
                    else
                    {
                        soilCalculation = new CalculationDataModel(false);
                        soilSectionData.Add(soilCalculation);
                    }

                    #region data model initialization:
                    soilCalculation.Color = soil.G_Color;
                    soilCalculation.Z = soil.Ztop;
                    // The last layer is treated as extending without limit.
                    soilCalculation.H = soil.IsLastLayer ? Double.PositiveInfinity : soil.H;
                    soilCalculation.GammaD = soil.G_GammaD;
                    soilCalculation.GammaS = soil.G_GammaS;
                    soilCalculation.IsCohesive = soil.G_IsCohesive;
                    soilCalculation.IdIl = soil.G_IDIL;
                    soilCalculation.Symbol = soil.G_Symbol;
                    soilCalculation.Zc = soil.G_Zc;
                    soilCalculation.E0 = soil.G_Eo;
                    soilCalculation.T0 = soil.G_CapacityT;
                    soilCalculation.Ident = soil.GUID;
                    soilCalculation.Ni = soil.G_Ni;
                    soilCalculation.MoistureType = soil.G_MoistureType;
                    soilCalculation.Consolidation = soil.G_Consolid;
                    soilCalculation.C = soil.G_Cu;
                    soilCalculation.Fi = soil.G_FiU * 180 / Math.PI;
                    soilCalculation.LayerName = soil.G_Name;
                    soilCalculation.M0 = soil.G_Mo;
                    soilCalculation.Q0 = soil.G_CapacityQ;
                    int index3 = soilSectionData.IndexOf(soilCalculation) + 1;
                    soilCalculation.LayerNumber = index3;
                    if (isChange != true) { soilCalculation.LayerNumberDesignation = index3.ToString(); }
                    else { soilCalculation.LayerNumberDesignation = (index3 - 1).ToString(); }
                    #endregion
                }
            }
            return soilSectionData;
        }

        /// <summary>
        /// Fills GammaPrim on each layer in place, with null for layers that are not saturated.
        /// </summary>
        public void CalculateModel(ObservableCollectionExtended<CalculationDataModel> _soilCollectionData)
        {
            foreach (var soil in _soilCollectionData)
            {
                soil.GammaPrim = CalculateGammaPrim(soil);
            }
        }

        /// <summary>
        /// Order matters here. The left list is built from the raw profile before the results
        /// service recalculates, and the right list is taken from the service's new results.
        /// GammaPrim is computed on the left list after the Z0 split but before the water splits.
        /// Layer numbers are reassigned only after all splits.
        /// </summary>
        public void SplitSoils()
        {
            List<GeoSoilDataModel> soilCollection;
            ObservableCollection<GeoSoilDataModel> listAll;

            soilCollection = ResultsService.GetGeoDataService.GetCollection().ToList();
            soilCollection.RemoveAll(x => x.IsInitialized == false);
            listAll = new ObservableCollection<GeoSoilDataModel>(soilCollection);
            // BaseSoils gets only the initialized soils, the same ones SoilCollectionPreparation
            // keeps.
            SheetPileWallModel.Results.BaseSoils = listAll;

            collectionData = SoilCollectionPreparation(ResultsService.GetGeoDataService.GetCollection());
            ResultsService.CalculateResults();
            collectionDataRight = ResultsService.CalculatedResults;
            // Each split returns a new list, so the fields are reassigned. References taken
            // earlier from the Left or Right properties keep the old lists.
            collectionData = ApplySplittingLayer(collectionData, Z0);
            CalculateModel(collectionData);
            if (ResultsService.GetGeoDataService.IsWater2Present)
            {
                collectionData = ApplySplittingLayer(collectionData, ResultsService.GetGeoDataService.Water2Level);
            }
            if (ResultsService.GetGeoDataService.IsWaterPresent)
            {
                collectionData = ApplySplittingLayer(collectionData, ResultsService.GetGeoDataService.WaterLevel);
            }
            if (ResultsService.GetGeoDataService.IsWaterPresent)
            {
                collectionDataRight = ApplySplittingLayer(collectionDataRight, ResultsService.GetGeoDataService.WaterLevel);
            }
            if (ResultsService.GetGeoDataService.IsWater2Present)
            {
                collectionDataRight = ApplySplittingLayer(collectionDataRight, ResultsService.GetGeoDataService.Water2Level);
            }
            collectionDataRight = ApplySplittingLayer(collectionDataRight, Z0);

            // The selector renumbers each layer by its 1-based position as a side effect, and
            // ToList forces that to run at once.
            SheetPileWallModel.SoilsLeft = collectionData.Select(x =>
                {
                    x.LayerNumber = collectionData.IndexOf(x) + 1;
                    return x;
                }).
                ToList();

            SheetPileWallModel.SoilsRight = collectionDataRight.Select(x =>
            {
                x.LayerNumber = collectionDataRight.IndexOf(x) + 1;
                return x;
            }).
            ToList();

            // Keeps only left-side layers whose top Z is at or below the negative excavation
            // depth. LayerNumber values are not recomputed after this removal.
            SheetPileWallModel.SoilsLeft.RemoveAll(x => x.Z > DepthExcavation * -1);
        }

        /// <summary>
        /// Returns a new list in which every layer that splitValue cuts strictly between top Z and
        /// bottom Z - H becomes two clones. Other layers are added as the same instances. Example:
        /// Z -2 and H 4 with splitValue 5 (made -5) give a piece at Z -2 with H 3 and a piece at Z
        /// -5 with H 1. A splitValue exactly on a boundary leaves the layer whole.
        /// </summary>
        public ObservableCollectionExtended<CalculationDataModel> ApplySplittingLayer(ObservableCollectionExtended<CalculationDataModel> collectionToSplit, double splitValue)
        {
            ObservableCollectionExtended<CalculationDataModel> tmpCollection = new ObservableCollectionExtended<CalculationDataModel>();

            // The sign is forced negative, so callers may pass either a depth or an elevation.
            splitValue = Math.Abs(splitValue) * -1;

            foreach (var item in collectionToSplit)
            {
                double layerTop = item.Z;
                double layerBottom = item.Z - item.H;

                if (splitValue < layerTop && splitValue > layerBottom)
                {
                    var newItem = (CalculationDataModel)item.Clone();
                    var newItem2 = (CalculationDataModel)item.Clone();

                    newItem.Z = layerTop;
                    // Uses absolute values, which matches the split point minus Z only while Z is
                    // zero or below.
                    newItem.H = Math.Abs(splitValue) - Math.Abs(newItem.Z);

                    newItem2.Z = Math.Abs(splitValue) * -1;
                    // The lower piece gets infinite height only when the source item is the last
                    // element of SoilCollectionData. Otherwise it gets the rest of the layer,
                    // which is still infinite when item.H is infinite.
                    newItem2.H = SoilCollectionData.Count - 1 == collectionDataDisplay.IndexOf(item)
                        ? double.PositiveInfinity
                        : (Math.Abs(layerTop) + item.H) - Math.Abs(splitValue);

                    tmpCollection.Add(newItem);
                    tmpCollection.Add(newItem2);
                }
                else
                {
                    tmpCollection.Add(item);
                }
            }
            return tmpCollection;
        }

        /// <summary>
        /// The steps run in a fixed order. The geometry takes the water settings, the results
        /// service computes, and its results become the display list that ApplySplittingLayer
        /// checks. SplitSoils then builds both sides, and only after that does the engine
        /// calculate.
        /// </summary>
        public void Calculate()
        {
            AssignOtherModelValues();

            ResultsService.CalculateResults();

            SoilCollectionData = ResultsService.CalculatedResults;

            SplitSoils();

            // The engine, initialised with the model, is kept under "ENGINE".
            var sheetPileWallAlgorithm = Application.Current.Properties["ENGINE"] as SheetPileWallAlgorithm.Engine;
            // The as cast yields null if the key is absent or holds another type, and this call
            // then throws.
            sheetPileWallAlgorithm.Calculate();
        }

        /// <summary>
        /// The left side takes the second water level and the right side the first, the same
        /// pairing SplitSoils uses when splitting each side.
        /// </summary>
        public void AssignOtherModelValues()
        {
            var geometry = SheetPileWallModel.WallGeometry;

            geometry.zwL = ResultsService.GetGeoDataService.Water2Level;
            geometry.zwP = ResultsService.GetGeoDataService.WaterLevel;

            geometry.includeLeftWater = ResultsService.GetGeoDataService.IsWater2Present;
            geometry.includeRightWater = ResultsService.GetGeoDataService.IsWaterPresent;
        }
    }
}
