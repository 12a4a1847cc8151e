using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BIMCommonUtils.Converters.Units;
using GeoSoilProfile.SoilViewer.Resource;

namespace GeoSoilProfile.SoilViewer
{
    public partial class KxChart
    {
        /// <summary>
        /// Defines the positions and texts of the axis labels
        /// </summary>
        // The -25 is to take into account the width of the letters, so that it is centered on the arrow
        void LabelsPositing()
        {
            // Both axis labels are shifted 25 units left of their reference elements so the text
            // sits centred over the axis arrow.
            valueCaption.SetValue(Canvas.LeftProperty, Canvas.GetLeft(depthAxisLine) - 25d);
            depthCaption.SetValue(Canvas.LeftProperty, Canvas.GetLeft(valueAxisLine) - 25d);
            valueCaption.SetValue(Canvas.TopProperty, -4d);
            depthCaption.SetValue(Canvas.TopProperty, -2d);

            // Each mode sets the value-axis caption with a stiffness or stress unit and the
            // depth-axis caption with the length unit, so both labels change whenever ChartMode
            // changes.
            var e = ChartMode;
            switch (e)
            {
                case ChartMode.Kxx:
                    valueCaption.Text = Keynote(984) + UnitsHelper.GetFormattedDisplayNameUnit(chartUnits.RobotKunit);
                    depthCaption.Text = Keynote(1004) + UnitsHelper.GetFormattedDisplayNameUnit(chartUnits.RobotUnit);
                    break;
                case ChartMode.Kxy:
                    valueCaption.Text = Keynote(1024) + UnitsHelper.GetFormattedDisplayNameUnit(chartUnits.RobotStress);
                    depthCaption.Text = Keynote(1044) + UnitsHelper.GetFormattedDisplayNameUnit(chartUnits.RobotUnit);
                    break;
                case ChartMode.Ks:
                    valueCaption.Text = Keynote(1064) + UnitsHelper.GetFormattedDisplayNameUnit(chartUnits.RobotKunit);
                    depthCaption.Text = Keynote(1082) + UnitsHelper.GetFormattedDisplayNameUnit(chartUnits.RobotUnit);
                    break;
                case ChartMode.Kw:
                    valueCaption.Text = Keynote(1100) + UnitsHelper.GetFormattedDisplayNameUnit(chartUnits.RobotKunit);
                    depthCaption.Text = Keynote(1118) + UnitsHelper.GetFormattedDisplayNameUnit(chartUnits.RobotUnit);
                    break;
            }
        }

        /// <summary>
        /// Places the legend labels below the chart area
        /// </summary>
        void LayoutLegendLines()
        {
            // Legend entries are placed relative to the depth-axis label and to the bottom edge of
            // the reference element; entry 0 sits on that edge, entry 2 17 units below it and
            // entry 1 35 units below it.
            legendLabels[0].SetValue(Canvas.LeftProperty, Canvas.GetLeft(valueAxisLine) + 35d);
            legendLabels[0].SetValue(Canvas.TopProperty, (double)depthScaleBar.GetValue(Canvas.TopProperty) + depthScaleBar.Height);

            legendLabels[1].SetValue(Canvas.LeftProperty, Canvas.GetLeft(valueAxisLine) + 2d);
            legendLabels[1].SetValue(Canvas.TopProperty, (double)depthScaleBar.GetValue(Canvas.TopProperty) + depthScaleBar.Height + 35d);

            legendLabels[2].SetValue(Canvas.LeftProperty, Canvas.GetLeft(valueAxisLine) + 16d);
            legendLabels[2].SetValue(Canvas.TopProperty, (double)depthScaleBar.GetValue(Canvas.TopProperty) + depthScaleBar.Height + 17d);
        }

        /// <summary>
        /// Point Y on graph
        /// </summary>
        double Y(int e)
        {
            // Each mode reads the same value that MaX scales the axis from.
            switch (ChartMode)
            {
                case ChartMode.Kxx:
                    return resultList[e].Kxx;
                case ChartMode.Kxy:
                    return resultList[e].Kxy;
                case ChartMode.Ks:
                    return resultList[e].Ks;
                case ChartMode.Kw:
                    return resultList[e].Kw;
                default:
                    return resultList[e].Kxx;
            }
        }

        /// <summary>
        /// Point X on graph
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        double X(int e)
        {
            switch (ChartMode)
            {
                case ChartMode.Kxx:
                    return stepList[e].KxxStep;
                case ChartMode.Kxy:
                    return stepList[e].KxyStep;
                case ChartMode.Ks:
                    return stepList[e].KxxStep;
                case ChartMode.Kw:
                    return stepList[e].KxyStep;
                default:
                    return stepList[e].KxxStep;
            }
        }

        /// <summary>
        /// Chart X axis graduated scale max point
        /// </summary>
        double MaX()
        {
            switch (ChartMode)
            {
                case ChartMode.Kxx:
                    // Max throws on an empty point list, so at least one point must exist before
                    // the axis scale is computed.
                    return resultList.Select(k => k.Kxx).Max();
                case ChartMode.Kxy:
                    return resultList.Select(k => k.Kxy).Max();
                case ChartMode.Ks:
                    return resultList.Select(k => k.Ks).Max();
                case ChartMode.Kw:
                    return resultList.Select(k => k.Kw).Max();
                default:
                    return resultList.Select(k => k.Kxx).Max();
            }
        }

        /// <summary>
        /// Unit string expression depending on the mode 
        /// </summary>
        string Unit()
        {
            switch (ChartMode)
            {
                case ChartMode.Kxx:
                    return Keynote(1136);
                case ChartMode.Kxy:
                    return Keynote(1146);
                case ChartMode.Ks:
                    return Keynote(1156);
                case ChartMode.Kw:
                    return Keynote(1164);
                default:
                    return Keynote(1172);
            }
        }

        /// <summary>
        /// Creates Tip, between the points
        /// </summary>
        public string GenerateTip(double newY)
        {
            double Z1;
            double Z2;

            // The pointer position is shifted by 0.25 before any lookup, and by a further 0.45 for
            // the layer-boundary test, so the depth shown is also the shifted one.
            newY += 0.25;
            // Within 0.5 of a layer boundary the tooltip shows that layer's value instead of an
            // interpolated one.
            if (FindAtHeight(newY + 0.45, out Z1, out Z2))
            {
                return string.Format(Keynote(1182),
                    UnitsHelper.GetFormattedValue(newY / depthScale, chartUnits.RobotLength),
                    Unit(),
                    UnitsHelper.GetFormattedValue(Z2, chartUnits.RobotKunit));
            }

            // Dividing by the scale factor turns chart units back into depth, which PointBefore
            // and CalculateKy compare against.
            double y = newY / depthScale;
            var X1Y2 = PointBefore(y);
            var X2Y2 = CalculateKy(y);
            // After this line y is the distance below the previous point, not an absolute depth.
            y -= X1Y2.X;

            // Linear interpolation, with the offset rounded to two decimals first. Example: points
            // (2, 10) and (4, 20) at depth 3.0 give 10 + 1.00 * 10 / 2 = 15. If both points share
            // the same depth, the division is by zero and the result is infinite or NaN.
            double yResult = X1Y2.Y + Math.Round(y, 2) * (X2Y2.Y - X1Y2.Y) / (X2Y2.X - X1Y2.X);
            return string.Format(Keynote(1218),
                UnitsHelper.GetFormattedValue(newY / depthScale, chartUnits.RobotLength),
                Unit(),
                UnitsHelper.GetFormattedValue(yResult, chartUnits.RobotKunit));
        }

        /// <summary>
        /// Looks for height = e among the points
        /// </summary>
        /// <param name="e">Height on the chart</param>
        /// <param name="x">Z value</param>
        /// <param name="y">Result</param>
        /// <returns>True when a point was found</returns>
        bool FindAtHeight(double e, out double x, out double y)
        {
            for (int v = 0; v < graphLines.Count; v++)
            {
                // Index v of the line list is matched to point v + 1, so the point list must hold
                // at least one more entry than the line list.
                if (Math.Abs(e - graphLines[v].Y1 + chartTop) >= 0.5)
                    continue;
                // Depths are stored as negative Z, so the sign is flipped to give a positive
                // depth.
                x = -resultList[v + 1].Z;
                y = Y(v + 1);
                return true;
            }
            x = 0d;
            y = 0d;
            return false;
        }

        /// <summary>
        /// Point on graph just above the depth e
        /// </summary>
        Point PointBefore(double e)
        {
            for (int x = 0; x < resultList.Count; x++)
            {
                // Point 0 is never tested itself; the first point deeper than e makes the one
                // before it the upper bound.
                if (x > 0 && -resultList[x].Z > e)
                    return new Point(-resultList[x - 1].Z, Y(x - 1));
            }
            // When no point is deeper than e, (0, 0) is returned and the interpolation then starts
            // from the origin.
            return default(Point);
        }
    }
}
