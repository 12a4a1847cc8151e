/*
 * Builds the flat list of chart elements for display and re-lays the chart out when the viewer
 * size or depth segmentation changes. Resize records the new width and depth scale, then stops if
 * any result has a NaN Kxx. Otherwise it recomputes the maximum value and, only when that is
 * positive, positions the axes, points, marks and lines. It then sizes the depth scale bar from
 * the placed points and runs the label and legend updates in a fixed order. The small static
 * getters read Kxx or Kxy from a single KResults record.
 */
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using BIMCommonUtils.Controls;
using BIMCommonUtils.Converters.Units;
using System.Linq;
using System;

namespace GeoSoilProfile.SoilViewer
{
    public partial class KxChart
    {
        /// <summary>
        /// Returns the first record, in list order, whose negated Z exceeds z, as (-Z, Y(i)). For Z
        /// values -1, -2, -3 and z = 1.5, index 1 matches and the result is (2, Y(1)). When nothing
        /// matches, including an empty list, it returns the default Point (0, 0).
        /// </summary>
        private Point CalculateKy(double z)
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                
                // Strict comparison, so a record whose -Z equals z is passed over.
                if (-resultList[i].Z > z)
                {
                    return new Point(-resultList[i].Z, Y(i));
                }
               
            }
            return new Point();
        }

        /// <summary>
        /// Fills a new list on each call, with the two axis lines first and the depth scale bar
        /// last.
        /// </summary>
        public List<FrameworkElement> GetShapes()
        {
            List<FrameworkElement> shapeList = new List<FrameworkElement>();

            shapeList.Add(depthAxisLine);
            shapeList.Add(valueAxisLine);
             
            for (int i = 0; i < points.Count; i++)
            {
                shapeList.Add(points[i]);
            }

            for (int i = 0; i < marks.Count; i++)
            {
                shapeList.Add(marks[i]);
            }

            for (int i = 0; i < graphLines.Count; i++)
            {
                shapeList.Add(graphLines[i]);
            }
            for (int i = 0; i < levelLines.Count; i++)
            {
                
                    // Each level line can add several elements, taken from its own
                    // GetLevelLineShapes.
                    foreach (FrameworkElement shape in levelLines[i].GetLevelLineShapes())
                    {
                        shapeList.Add(shape);
                    }
               
            }

            for (int i = 0; i < levelLabels.Count; i++)
            {
                shapeList.Add(levelLabels[i]);
            }

            for (int i = 0; i < valueLabels.Count; i++)
            {
                shapeList.Add(valueLabels[i]);
            }

           // Leader lines, interval lines and interval tips are added only in the Ks and Kw chart
           // modes.
           if (this.ChartMode == Resource.ChartMode.Ks || this.ChartMode == Resource.ChartMode.Kw)
                {
                    for (int i = 0; i < leaderLines.Count; i++)
                    {
                        shapeList.Add(leaderLines[i]);
                    }
                    // Stops one short, so the last item of intervalLines is never added here.
                    // intervalTips is read at the same index and needs at least Count - 1 items.
                    for (int i = 0; i < intervalLines.Count - 1; i++)
                   {
                          shapeList.Add(intervalLines[i]);
                          shapeList.Add(intervalTips[i]);                    
                 
                    }
                }    
            // Reads groundWaterColumns at each index of waterLines, so it needs at least as many items.
            for (int i = 0; i < waterLines.Count; i++)
            {
                    shapeList.Add(waterLines[i]);
                    shapeList.Add(groundWaterColumns[i]);
            }

            for (int i = 0; i < nodeLabels.Count; i++)
            {
                shapeList.Add(nodeLabels[i]);
            }
            for (int i = 0; i < BPAKEHFBCEHJHIDAINPJJINGAKEGMICIMKPJ.Count; i++)
            {
                shapeList.Add(BPAKEHFBCEHJHIDAINPJJINGAKEGMICIMKPJ[i]);
            }
            // Exactly three items are read, so legendLabels must hold at least three.
            for (int i = 0; i < 3; i++)
            {
                shapeList.Add(legendLabels[i]);
            }

           
            shapeList.Add(valueCaption);
            shapeList.Add(depthCaption);

            // Adds the last groundWaterColumns item once more, after the captions, so it also
            // appears near the end of the list.
            if (groundWaterColumns.Count > 0)
            {
                shapeList.Add(groundWaterColumns.Last());
            }
            shapeList.Add(bottomMarker);
            shapeList.Add(depthScaleBar);
            
            return shapeList;
        }

        public void Resize(double maxPixelWidth, double viewerSegmentation, List<LevelLine> mainLevelLines)
        {
            // Holds the value from before the recalculation below; RefreshValueLabels receives
            // this earlier value.
            double maxwidth = maxValue;
            // Stored with its sign flipped, so a segmentation of 5 gives a depth scale of -5.
            depthScale = -viewerSegmentation;
            chartWidth = maxPixelWidth;

            // A single NaN Kxx skips all of the layout below. The new depth scale and width are
            // still kept.
            bool resizeIt = true;

            for (int i = 0; i < resultList.Count; i++)
            {
                if (double.IsNaN(resultList[i].Kxx))
                {
                    resizeIt = false;
                    break;
                }
            }

            if (resizeIt)
            {
                SetMaxValue();
               
                // Checked after SetMaxValue runs, so a zero or negative result stops the layout
                // steps.
                if (maxValue > 0 )
                {
                    // Runs before the depth scale bar lines, which read the points' Canvas.Top
                    // values as they stand after these calls.
                    PositionAxes();
                    PositionPoints();
                    PositionMarks();
                    PositionLines();
                    
                    // Spans the Canvas.Top of the first and last points items plus 1.5; for
                    // tops of 10 and 210 the height is 201.5. The list must not be empty.
                    depthScaleBar.Height = (double)points.Last().GetValue(Canvas.TopProperty) - (double)points[0].GetValue(Canvas.TopProperty) + 1.5;
                    // Sits 4.5 left of depthAxisLine's X1.
                    depthScaleBar.SetValue(Canvas.LeftProperty, depthAxisLine.X1 - 4.5);
                    // The bar starts 1.5 below the first point's top, so a top of 10 gives 11.5.
                    depthScaleBar.SetValue(Canvas.TopProperty, (double)points[0].GetValue(Canvas.TopProperty) + 1.5);
                    // These run in this fixed sequence after the scale bar has been placed, ending
                    // with the legend layout.
                    this.UpdateChart();
                    UpdateY();
                    UpdateLevelLines(mainLevelLines);
                    UpdateNodeLabels();
                    LabelsPositing();
                    RefreshValueLabels(maxwidth);
                    LayoutLegendLines();
                }
            }
        }

        /// <summary>
        /// Gives the magnitude of Kxx, so -3.2 becomes 3.2.
        /// </summary>
        private static double GetAbsoluteKxx(KResults resultRecord)
        {
           
            return Math.Abs(resultRecord.Kxx);
        }

        /// <summary>
        /// Returns Kxx unchanged, keeping its sign. GetKxxValue and GetKxxResult return the same
        /// field.
        /// </summary>
        private static double GetKxx(KResults resultRecord)
        {
            return resultRecord.Kxx;
        }

        /// <summary>
        /// Returns Kxy unchanged, as GetKxyValue does.
        /// </summary>
        private static double GetKxy(KResults resultRecord)
        {
            return resultRecord.Kxy;
        }

        private static double GetKxxValue(KResults resultRecord)
        {
            return resultRecord.Kxx;
        }

        private static double GetKxyValue(KResults resultRecord)
        {
            return resultRecord.Kxy;
        }

        private static double GetKxxResult(KResults resultRecord)
        {
            return resultRecord.Kxx;
        }
    }
}
