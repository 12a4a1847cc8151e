/*
 * Builds cone-shaped markers on the canvas from two template shapes, the filled polygon coneTip2
 * and the polyline coneTip1, placing copies relative to the ellipses in ellipseList.
 * createChartStructure puts a polygon and a polyline beside every second ellipse.
 * CreateBottomConeTip adds a rotated pair under the last ellipse, plus one more tip and
 * ellipsePath. Both append to the shared coneTip and coneList and take positions from the
 * ellipses' Canvas.Top and Canvas.Left, so those must be set first.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;
using GeoSoilProfile.SoilViewer;

namespace GeoSoilProfile.SoilViewer
{
    public partial class KxChart
    {
        private void createChartStructure()
        {
            // n indexes the pair just added; it counts from 0, so the indexed calls reach the new
            // shapes only when coneTip and coneList start empty.
            Int32 n = 0;
            // Visits odd indices only: with 5 ellipses, i takes 1 and 3, giving two pairs; with 0
            // or 1 ellipse nothing is added.
            for (Int32 i = 1; i < ellipseList.Count; i += 2)
            {
                Polygon tip = new Polygon();
                tip.Points = coneTip2.Points;
                tip.Fill = coneTip2.Fill;
                tip.StrokeThickness = 0;
                coneTip.Add(tip);
                coneTip[n].SetValue(Canvas.ZIndexProperty, 100);
                // The tip sits at the ellipse's right edge, half its height down plus half a
                // pixel.
                coneTip[n].SetValue(Canvas.TopProperty, (Double)ellipseList[i].GetValue(Canvas.TopProperty) + (ellipseList[i].Height / 2) + 0.5);
                coneTip[n].SetValue(Canvas.LeftProperty, (Double)ellipseList[i].GetValue(Canvas.LeftProperty) + (ellipseList[i].Width));

                Polyline line = new Polyline();
                line.Points = coneTip1.Points;
                line.Stroke = coneTip1.Stroke;
                line.StrokeThickness = coneTip1.StrokeThickness;
                coneList.Add(line);
                coneList[n].SetValue(Canvas.ZIndexProperty, 100);
                coneList[n].SetValue(Canvas.TopProperty, (Double)ellipseList[i].GetValue(Canvas.TopProperty) + (ellipseList[i].Height / 2) + 0.5);
                // The line sits one pixel further right than its tip.
                coneList[n].SetValue(Canvas.LeftProperty, (Double)ellipseList[i].GetValue(Canvas.LeftProperty) + (ellipseList[i].Width) + 1);
                n++;
            }
        }
        /// <summary>
        /// Enumerable.Last throws InvalidOperationException on an empty ellipseList, so at least
        /// one ellipse is required.
        /// </summary>
        private void CreateBottomConeTip()
        {
            Polygon tip = new Polygon();
            tip.Points = coneTip2.Points;
            tip.Fill = coneTip2.Fill;
            tip.StrokeThickness = coneTip2.StrokeThickness;
            coneTip.Add(tip);

            Polyline line = new Polyline();
            line.Points = coneTip1.Points;
            line.Stroke = coneTip1.Stroke;
            line.StrokeThickness = coneTip1.StrokeThickness;
            coneList.Add(line);

            // Last() is the shape just added, so these calls must follow the Add calls.
            coneTip.Last().SetValue(Canvas.ZIndexProperty, 100);
            coneTip.Last().SetValue(Canvas.TopProperty, (Double)ellipseList.Last().GetValue(Canvas.TopProperty) + (ellipseList.Last().Height));
            coneTip.Last().SetValue(Canvas.LeftProperty, (Double)ellipseList.Last().GetValue(Canvas.LeftProperty) + (ellipseList.Last().Width / 2) + 0.5);
            // ZIndex 200 draws the line above the tips at 100.
            coneList.Last().SetValue(Canvas.ZIndexProperty, 200);
            coneList.Last().SetValue(Canvas.TopProperty, (Double)ellipseList.Last().GetValue(Canvas.TopProperty) + (ellipseList.Last().Height));
            coneList.Last().SetValue(Canvas.LeftProperty, (Double)ellipseList.Last().GetValue(Canvas.LeftProperty) + (ellipseList.Last().Width / 2) + 0.5);

            // One transform instance serves both shapes, turning each about its own origin at the
            // bottom centre of the last ellipse.
            RotateTransform cRotate = new RotateTransform(90);
            coneTip.Last().RenderTransform = cRotate;
            coneList.Last().RenderTransform = cRotate;

            Polygon endTip = new Polygon();
            endTip.Points = coneTip2.Points;
            endTip.Fill = coneTip2.Fill;
            endTip.StrokeThickness = 0;
            coneTip.Add(endTip);

            ellipsePath.StrokeThickness = 1;
            ellipsePath.Stroke = coneTip2.Fill;
            // A lone move command gives a path with no visible segments.
            ellipsePath.Data = Geometry.Parse("M 0,0");

            coneTip.Last().SetValue(Canvas.ZIndexProperty, 100);
            // 15 below the last ellipse's bottom and 14 left of its centre, the same spot
            // ellipsePath gets below.
            coneTip.Last().SetValue(Canvas.TopProperty, (Double)ellipseList.Last().GetValue(Canvas.TopProperty) + (ellipseList.Last().Height) + 15);
            coneTip.Last().SetValue(Canvas.LeftProperty, (Double)ellipseList.Last().GetValue(Canvas.LeftProperty) + (ellipseList.Last().Width / 2) + 0.5 - 14);

            RotateTransform rotate = new RotateTransform(66.5);
            coneTip.Last().RenderTransform = rotate;

            ellipsePath.SetValue(Canvas.ZIndexProperty, 100);
            ellipsePath.SetValue(Canvas.TopProperty, (Double)ellipseList.Last().GetValue(Canvas.TopProperty) + (ellipseList.Last().Height) + 15);
            ellipsePath.SetValue(Canvas.LeftProperty, (Double)ellipseList.Last().GetValue(Canvas.LeftProperty) + (ellipseList.Last().Width / 2) + 0.5 - 14);
        }

    }
}
