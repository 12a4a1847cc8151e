/*
 * Builds the soil and characteristic-point tables of the report and hands them to a ReportParser,
 * and supplies two earth-pressure coefficient formulas for soil records. ReportTables wraps each
 * data source in a TableElements with a numeric table id and a shared flag, then passes the whole
 * list to the parser in one call. SoilCharact_1_TableLines turns calculation records into rows of
 * text cells as soon as it is constructed, so its Lines are ready when the parser reads them.
 * ExtSoil's extension methods convert the soil friction angle from radians to degrees before
 * evaluating their polynomials.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using BIMCommonUtils;
using BIMCommonUtils.Converters.Units;

using BIMCommonUtils.ReportProcesor;
using BIMCommonUtils.ReportProcesor.Interfaces;

using GeoCommonUtils;
using GeoSoilProfile;
using GeoSoilDatabase.DB;
using ReportModule.Resource;

#endregion using

namespace ReportModule.Report
{
    #region internalClass PrepareTables

    public class PrepareTables
    {
        /// <summary>
        /// Builds a fixed-point format string by prefixing "F0", so 2 gives "F02", which .NET reads
        /// as two decimals (3.14159 becomes "3.14"), and 10 gives "F010".
        /// </summary>
        public static string Precision(int decimalNumber)
        {
            return "F0" + decimalNumber.ToString();
        }

        internal static void ReportTables(ReportParser parser, ObservableCollection<ResultsModule.PileDataModel> pileParameters, List<ResultsModule.CalculationDataModel> leftSoilsDataModel, List<ResultsModule.CalculationDataModel> rightSoilsDataModel, ObservableCollection<GeoSoilDataModel> calculatedResults, List<SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint> characteristicPoints)
        {
            List<ITableElements> tables = new List<ITableElements>();

            

            // The flag is true only when the right-side list is empty, and the same value goes to
            // all five tables; rightSoilsDataModel must not be null, because Count is read on it.
            bool isOstrzalka = rightSoilsDataModel.Count > 0 ? false : true;
            // Left-side data feeds tables 5 and 6 and right-side data feeds tables 7 and 8, each
            // side through the same pair of line builders.
            tables.Add(new TableElements(5,isOstrzalka, new SoilCharact_1_TableLines(leftSoilsDataModel)));
            tables.Add(new TableElements(6,isOstrzalka, new SoilCharact_2_TableLines(leftSoilsDataModel)));
            tables.Add(new TableElements(7,isOstrzalka, new SoilCharact_1_TableLines(rightSoilsDataModel)));
            tables.Add(new TableElements(8,isOstrzalka, new SoilCharact_2_TableLines(rightSoilsDataModel)));
            tables.Add(new TableElements(11,isOstrzalka, new SoilCharact_3_TableLines(characteristicPoints)));


            // The parser receives every table in one call, after the list is complete.
            parser.CreateDynamicTable(tables);
        }
    }

    internal static class ExtSoil
    {
        /// <summary>
        /// Multiplies by 180/π, so π radians gives 180 degrees.
        /// </summary>
        private static double RadToDeg(double rad)
        {
            return rad * (180/Math.PI);
        }

        //Kahn=−4·10⁻⁶φn³+0,0006φn²−0,038φn+0,9798
        internal static double Kah(this GeoSoilDataModel soil)
        {
            // The polynomial below is written for degrees, while G_FiU is converted here as if it
            // held radians.
            double soilFi = RadToDeg(soil.G_FiU);

            // Worked example for φ = 30°: −0.108 + 0.54 − 1.14 + 0.9798 = 0.2718.
            return -4E-6 * Math.Pow(soilFi,3)  +0.0006 * Math.Pow(soilFi,2)  - 0.038 * soilFi + 0.9798;
        }

        //Kphn=2·10⁻⁵φn⁴–0,0013φn³+0,039φn²–0,4098φn+2,9186
        internal static double Kph(this GeoSoilDataModel soil)
        {
            double soilFi = RadToDeg(soil.G_FiU);

            // Worked example for φ = 30°: 16.2 − 35.1 + 35.1 − 12.294 + 2.9186 = 6.8246.
            return 2E-5 * Math.Pow(soilFi, 4) - 0.0013 * Math.Pow(soilFi,3) + 0.039 * Math.Pow(soilFi,2) - 0.4098 * soilFi + 2.9186;
        }
    }


    /// <summary>
    /// Converts a list of calculation records into table rows of eight single-column cells, one row
    /// per record.
    /// </summary>
    public class SoilCharact_1_TableLines : ITableLine
    {
        private List<ResultsModule.CalculationDataModel> calculatedResults;
        public SoilCharact_1_TableLines(List<ResultsModule.CalculationDataModel> calculatedResults)
        {
            this.calculatedResults = calculatedResults;
            // Rows are built once, in the constructor, so later changes to the passed list do not
            // reach Lines.
            PrepareTableLines();
        }

        private void PrepareTableLines()
        {
            // Lines is always assigned, and stays an empty list when there are no records.
            this.Lines = new List<List<LineObject>>();
            if (calculatedResults.Count > 0)
            {
                string precision = PrepareTables.Precision(2);
                List<LineObject> line;
                // Rows are sorted by Z from highest to lowest, so Z values 0, −2 and −5 appear in
                // that order.
                foreach (var soil in calculatedResults.OrderByDescending(item => item.Z))
                {
                    try
                    {
                        var robotUnits = new RobotUnitSettings();
                        line = new List<LineObject>();
                        line.Add(new LineObject() { CellElement = soil.LayerNumber.ToString(), ColumnSpan = 1 });
                        line.Add(new LineObject() { CellElement = soil.LayerName, ColumnSpan = 1 });
                        line.Add(new LineObject() { CellElement = soil.Z.ToString(), ColumnSpan = 1 });
                        line.Add(new LineObject() { CellElement = UnitsHelper.GetDisplay(soil.H, robotUnits.RobotStructureDimension), ColumnSpan = 1 });
                        // With the "F02" format, 0.456 is shown as "0.46".
                        line.Add(new LineObject() { CellElement = soil.IdIl.ToString(precision), ColumnSpan = 1 });
                        string consolidation = soil.Consolidation;
                        // A missing consolidation value becomes an empty cell rather than a null
                        // cell.
                        if (consolidation == null)
                            consolidation = string.Empty;
                        line.Add(new LineObject() { CellElement = consolidation, ColumnSpan = 1 });
                        line.Add(new LineObject() { CellElement = UnitsHelper.GetDisplay(soil.GammaD, robotUnits.RobotSpecificWeight), ColumnSpan = 1 });
                        // A missing GammaPrim is displayed as 0 in specific-weight units.
                        double prim = soil.GammaPrim.HasValue ? (double)soil.GammaPrim.Value : 0;
                        line.Add(new LineObject() { CellElement = UnitsHelper.GetDisplay(prim , robotUnits.RobotSpecificWeight), ColumnSpan = 1 });

                        // The row is added only after every cell has been built; if any cell
                        // throws, that record is skipped and the loop moves on to the next one.
                        Lines.Add(line);
                    }
                    catch (Exception e1)
                    {
                    }
                }
            }
        }

        public List<List<LineObject>> Lines {get;set;}
    }


    #endregion internalClass PrepareTables

}// namespace ReportModule.Report
