/*
 * Turns soil layers and characteristic points into the cell rows of numbered report tables.
 * TableElements pairs a table number and a header flag with one row source. Each row source builds
 * all its rows in its constructor, top first, with one LineObject of span one per cell. Physical
 * values are formatted through UnitsHelper in the stress or structure-dimension unit of
 * RobotUnitSettings.
 */
using System.Collections.Generic;
using System.Linq;

using BIMCommonUtils.Converters.Units;
using BIMCommonUtils.ReportProcesor.Interfaces;

using SheetPileWallClassModel.CharakteristicPoints;

namespace ReportModule.Report
{
    /// <summary>
    /// The rows of one numbered table of the template.
    /// </summary>
    public class TableElements : ITableElements
    {
        public TableElements(int tableNumber, bool deleteHeader, ITableLine dataCollection)
        {
            TableNumber = tableNumber;
            DeleteHeader = deleteHeader;
            DataCollection = dataCollection;
        }

        public bool DeleteHeader { get; set; }
        public int TableNumber { get; set; }
        public ITableLine DataCollection { get; set; }
    }

    /// <summary>
    /// Rows of the strength parameters: no, name, φ' in degrees, c'.
    /// </summary>
    public class SoilCharact_2_TableLines : ITableLine
    {
        public SoilCharact_2_TableLines(List<ResultsModule.CalculationDataModel> calculatedResults)
        {
            Lines = new List<List<LineObject>>();
            // Only Fi uses this precision string; C goes through the stress unit, and layer number
            // and name are written as they are.
            string precision = PrepareTables.Precision(2);
            var robotUnits = new RobotUnitSettings();
            // Z is the top level and negative downward, so descending order lists the shallowest
            // layer first; layers at Z = 0, -2 and -5 come out in that order. An empty list gives
            // an empty table.
            foreach (var soil in calculatedResults.OrderByDescending(item => item.Z))
            {
                Lines.Add(new List<LineObject>()
                {
                    new LineObject() { CellElement = soil.LayerNumber.ToString(), ColumnSpan = 1 },
                    new LineObject() { CellElement = soil.LayerName, ColumnSpan = 1 },
                    new LineObject() { CellElement = soil.Fi.ToString(precision), ColumnSpan = 1 },
                    new LineObject() { CellElement = UnitsHelper.GetDisplay(soil.C, robotUnits.RobotStress), ColumnSpan = 1 }
                });
            }
        }

        public List<List<LineObject>> Lines { get; set; }
    }

    /// <summary>
    /// Rows of the characteristic points from the top down: layer, z and the design pressures
    /// e_agh,d, e_aph,d, e_awh,d and e_ph,d.
    /// </summary>
    public class SoilCharact_3_TableLines : ITableLine
    {
        public SoilCharact_3_TableLines(List<CharacteristicPoint> characteristicPoints)
        {
            Lines = new List<List<LineObject>>();
            var robotUnits = new RobotUnitSettings();
            // Descending z puts the top point first. OrderByDescending keeps the input order of
            // points with equal z, so two points at a shared boundary stay in their list order.
            foreach (var point in characteristicPoints.OrderByDescending(item => item.z))
            {
                Lines.Add(new List<LineObject>()
                {
                    new LineObject() { CellElement = point.layerNumber.ToString(), ColumnSpan = 1 },
                    new LineObject() { CellElement = UnitsHelper.GetDisplay(point.z, robotUnits.RobotStructureDimension), ColumnSpan = 1 },
                    new LineObject() { CellElement = UnitsHelper.GetDisplay(point.eaghd, robotUnits.RobotStress), ColumnSpan = 1 },
                    new LineObject() { CellElement = UnitsHelper.GetDisplay(point.eaphd, robotUnits.RobotStress), ColumnSpan = 1 },
                    new LineObject() { CellElement = UnitsHelper.GetDisplay(point.eawhd, robotUnits.RobotStress), ColumnSpan = 1 },
                    new LineObject() { CellElement = UnitsHelper.GetDisplay(point.ephd, robotUnits.RobotStress), ColumnSpan = 1 }
                });
            }
        }

        public List<List<LineObject>> Lines { get; set; }
    }
}
