/*
 * Builds the WPF lines for a chart axis: a dashed vertical baseline at x = 40, a horizontal scale
 * line along its bottom, and short tick marks down the baseline. The constructor places the
 * baseline first, because the ticks read its X1 and Y1. GetChartShapes hands these lines to a
 * panel, and Resize moves the same Line objects in place.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GeoSoilProfile.SoilViewer
{
    public class ChartLine
    {
        Line BaseLine {get;set;}
        Line Scale {get;set;}

        List<Line> ValueLines {get;set;}
        /// <summary>
        /// Holds the dashed line array
        /// </summary>
        DoubleCollection ChartSegments {get;set;}

        public ChartLine(double chartPixelHeight, double chartPixelwidth, double topOffset, double chartSegmentation, ViewerSettings vSettings)
        {
            BaseLine = new Line();
            Scale = new Line();
            ValueLines = new List<Line>();
            ChartSegments = new DoubleCollection();
            DrawBaseline(40, topOffset - (chartSegmentation / 40), 40, chartPixelHeight + 9, chartPixelwidth);
            DrawChart(vSettings.chartBrush, chartPixelHeight-topOffset, chartSegmentation);
            SetStrokeThickness(1);
            ScaleChart(vSettings.chartBrush, chartSegmentation);
        }

        /// <summary>
        /// Sets the baseline from (x, x1) to (x, y) and runs the scale from the baseline's bottom
        /// end to y1 - 10, so a width of 600 ends the scale at 590.
        /// </summary>
        private void DrawBaseline(double x, double x1, double x2, double y, double y1)
        {
            BaseLine.X1 = x;
            BaseLine.X2 = x;
            BaseLine.Y1 = x1;
            BaseLine.Y2 = y;
            Scale.X1 = BaseLine.X2;
            Scale.Y1 = BaseLine.Y2;
            Scale.X2 = y1 - 10;
            Scale.Y2 = BaseLine.Y2;
        }

        private void SetStrokeThickness(int thickness)
        {
            BaseLine.StrokeThickness = thickness;
            Scale.StrokeThickness = thickness;
        }

        private void ScaleChart(SolidColorBrush ScaleBrush, double ZoomLevel)
        {
            // Resize overwrites this single entry, so this method must run first; the dash length
            // is counted in stroke thicknesses, giving chartSegmentation / 20 pixels at thickness
            // 1.
            ChartSegments.Add(ZoomLevel / 20);
            BaseLine.StrokeDashArray = ChartSegments;
            BaseLine.Stroke = ScaleBrush;
            Scale.Stroke = ScaleBrush;
            // A z-index of 1 draws these lines above panel children left at the default of 0.
            BaseLine.SetValue(Panel.ZIndexProperty, 1);
            Scale.SetValue(Panel.ZIndexProperty, 1);
        }

        private void DrawChart(SolidColorBrush chartBrush,double chartPixelHeight, double chartSegmentation)
        {
            // Adds one tick per segment until the offset passes the height. BaseLine.Y1 already
            // subtracts chartSegmentation / 40, so tick x lands at topOffset + chartSegmentation *
            // x; with segmentation 50, topOffset 20 and height 220, the limit is 200 and ticks
            // fall at y 20, 70, 120, 170 and 220.
            for (int x = 0; ; x++)
            {
                double value = Math.Abs(chartSegmentation * x);
                if (value > chartPixelHeight)
                    return;
                
                Line a = new Line
                {
                    X1 = BaseLine.X1,
                    X2 = BaseLine.X1 + 5,
                    Y1 = (BaseLine.Y1 + (chartSegmentation / 40)) + value,
                    Y2 = (BaseLine.Y1 + (chartSegmentation / 40)) + value,
                    Stroke = chartBrush,
                    StrokeThickness = 1

                };

                ValueLines.Add(a);
            }
            
        }

        /// <summary>
        /// Generates the elements for the graph to be created
        /// </summary>
        protected virtual List<FrameworkElement> GetShapes()
        {
            List<FrameworkElement> shapes = new List<FrameworkElement>();
            shapes.Add(BaseLine);
            shapes.Add(Scale);
            for (int x = 0; x < ValueLines.Count; x++)
                shapes.Add(ValueLines[x]);

            return shapes;
        }

        /// <summary>
        /// Returns the shapes used to draw the chart
        /// </summary>
        public List<FrameworkElement> GetChartShapes()
        {
            return GetShapes();
        }

        public void Resize(double chartPixelWidth, double chartPixelHeight, double chartSegmentation, double topOffset)
        {
            DrawBaseline(40, topOffset - (chartSegmentation / 40), 40, chartPixelHeight + 9, chartPixelWidth);

            ChartSegments[0] = chartSegmentation / 20;
            BaseLine.StrokeDashArray = ChartSegments;

            // Keeps the tick count from the constructor and only moves the existing ticks, using
            // the same topOffset + chartSegmentation * x placement.
            for (int x = 0; x < ValueLines.Count; x++)
            {
                ValueLines[x].X1 = BaseLine.X1;
                ValueLines[x].X2 = BaseLine.X1 + 5;
                ValueLines[x].Y1 = BaseLine.Y1 + (chartSegmentation / 40) + chartSegmentation * x;
                ValueLines[x].Y2 = ValueLines[x].Y1;
            }
        }
    }
}
