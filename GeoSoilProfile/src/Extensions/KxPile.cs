/*
 * Draws a pile on a WPF Canvas: a dashed axis with a circle at each level value, a cap and body, a
 * width dimension under the pile, leader lines with dots, rotated depth labels and, when the first
 * level is non-zero, an elevation marker from level zero. Initialize clears old markers, stores
 * width, top offset and scale, then builds the shapes in a fixed order where each step reads
 * coordinates set by earlier ones. Resize moves those same shapes without creating any. GetShapes
 * returns the built elements, leaving out the second-segment line, label and dot when hDepth2 is
 * zero.
 */
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using GeoSoilDatabase;
using BIMCommonUtils;
using GeoCommonUtils;
using GeoSoilProfile.Extensions.ExtensionBase;

namespace GeoSoilProfile.Extensions
{
    /// <summary>
    /// Every shape is kept in a field so that Resize can move the instances Initialize created.
    /// Z-indexes are 99 for the cap, body and dimension lines and 100 for the axis, markers,
    /// leaders, dots and labels, so the annotations draw over the filled pile.
    /// </summary>
    public class KxPile : IViewerExtension
    {
        /// <summary>
        /// Level values in drawing units, mapped to canvas Y as value * scale + topOffset; the
        /// first is the pile top and the last the pile bottom. Initialize and Resize index the
        /// first entry, so the list must hold at least one value, and Resize expects the same count
        /// Initialize saw. Example: 2.0 with scale 20 and topOffset 10 lands at Y = 50.
        /// </summary>
        public List<double> itemsSource;

        /// <summary>
        /// Supplies bPileSize, hDepth1, hDepth2, aQuantity1 and aQuantity2. A zero hDepth2 selects
        /// the single-segment layout: leaderLines[4] is not made, labels[3] and dimensionDots[6]
        /// are not placed, and GetShapes leaves all three out.
        /// </summary>
        public PileParameters pileParameters;

        private double[] auxiliaryValues1;

        private double[] auxiliaryValues2;

        /// <summary>
        /// Canvas units per level unit, from the latest Initialize or Resize.
        /// </summary>
        private double scale;

        /// <summary>
        /// Canvas Y of level value zero; the elevation marker runs from here down to the pile top.
        /// </summary>
        private double topOffset;

        /// <summary>
        /// Width of the parent area; the axis sits 25 units left of its centre.
        /// </summary>
        private double parentWidth;

        private Line axisLine;

        private Line elevationLine;

        private Rectangle pileBody;

        private Rectangle pileCap;

        /// <summary>
        /// One 5-unit circle per entry of itemsSource, in the same order, so index i of both lists
        /// refers to the same level.
        /// </summary>
        private List<Ellipse> levelMarkers;

        /// <summary>
        /// Seven 3-unit dots at leader and dimension line ends; index 6 marks the hDepth1 boundary
        /// and is placed only when hDepth2 is non-zero.
        /// </summary>
        private List<Ellipse> dimensionDots;

        /// <summary>
        /// Index 0 is the horizontal width dimension under the pile, 1 and 2 its vertical extension
        /// lines, 3 and 4 the short slanted ticks at each end.
        /// </summary>
        private Line[] dimensionLines;

        /// <summary>
        /// Indexes 0 and 1 are vertical leaders 60 and 90 units right of the axis, 2 and 3
        /// horizontal leaders at the pile bottom and top, and 4 marks the hDepth1 boundary, created
        /// only while hDepth2 is non-zero.
        /// </summary>
        private Line[] leaderLines;

        private Ellipse elevationDot;

        private TextBlock elevationLabel;

        /// <summary>
        /// Index 0 holds bPileSize under the pile, 1 and 3 the aQuantity1 and aQuantity2 texts
        /// beside each depth segment, 2 the total of hDepth1 and hDepth2 along the full pile.
        /// </summary>
        private TextBlock[] labels;

        /// <summary>
        /// Dash pattern for the axis: 4 units drawn, 2 skipped, in multiples of the stroke
        /// thickness, which is 1 here.
        /// </summary>
        private DoubleCollection dashArray;

        /// <summary>
        /// One -90 degree rotation shared by the vertical labels and the elevation label, so their
        /// text reads bottom to top.
        /// </summary>
        private RotateTransform labelRotation;

        private Brush fillBrush;

        private Brush dashBrush;

        private Brush lineBrush;

        /// <summary>
        /// Scratch output of MeasureText; each call overwrites both values, so a caller must use
        /// them before measuring another block.
        /// </summary>
        private double textWidth;

        private double textHeight;

        /// <summary>
        /// Builds the shapes that Initialize places: the axis, the pile, its dimension and leader
        /// lines, the labels and the brushes.
        /// </summary>
        public KxPile()
        {
            axisLine = new Line();
            pileBody = new Rectangle();
            pileCap = new Rectangle();
            levelMarkers = new List<Ellipse>();
            dimensionDots = new List<Ellipse>();
            // The arrays are sized for the largest layout; their entries are created later in the
            // Initialize steps.
            dimensionLines = new Line[5];
            leaderLines = new Line[5];
            labels = new TextBlock[4];
            dashArray = new DoubleCollection { 4.0, 2.0 };
            labelRotation = new RotateTransform(-90.0);
            fillBrush = Brushes.LightGray;
            dashBrush = Brushes.DimGray;
            lineBrush = Brushes.Black;
        }

        #region LayerMethods

        /// <summary>
        /// Measures the block's text with FormattedText at em size 10, using the block's typeface
        /// and brush, and writes the size into textWidth and textHeight. Callers use textWidth to
        /// centre labels; for rotated labels that width runs vertically.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MeasureText(TextBlock textBlock)
        {
            FormattedText formattedText = new FormattedText(textBlock.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch), 10.0, textBlock.Foreground);
            textWidth = formattedText.Width;
            textHeight = formattedText.Height;
        }
        /// <summary>
        /// Styles then positions the axis; its X1 and Y ends are the reference every later step
        /// offsets from, so it runs first in Initialize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupAxisLine()
        {
            StyleAxisLine();
            PositionAxisLine();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StyleAxisLine()
        {
            axisLine.StrokeDashArray = dashArray;
            axisLine.Stroke = dashBrush;
            axisLine.SetValue(Panel.ZIndexProperty, 100);
            axisLine.StrokeThickness = 1.0;
        }
        /// <summary>
        /// Vertical line from the first to the last level. Example: parentWidth 400 puts it at X =
        /// 175, and itemsSource {2, 12} with scale 20 and topOffset 10 gives Y from 50 to 250.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PositionAxisLine()
        {
            axisLine.X1 = parentWidth / 2.0 - 25.0;
            axisLine.X2 = parentWidth / 2.0 - 25.0;
            axisLine.Y1 = itemsSource[0] * scale + topOffset;
            axisLine.Y2 = itemsSource[itemsSource.Count - 1] * scale + topOffset;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupLevelMarkers()
        {
            CreateLevelMarkers();
            PositionLevelMarkers();
        }
        /// <summary>
        /// Appends one outline circle per level; Initialize empties the list first, otherwise
        /// PositionLevelMarkers would index the older markers and Last would return a stale one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateLevelMarkers()
        {
            for (int i = 0; i < itemsSource.Count; i++)
            {
                levelMarkers.Add(new Ellipse
                {
                    Width = 5.0,
                    Height = 5.0,
                    StrokeThickness = 0.5,
                    Stroke = dashBrush,
                });
            }
        }
        /// <summary>
        /// Centres each circle on the axis at its level by subtracting half its 5-unit size: a
        /// level at Y 50 gives Top 47.5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PositionLevelMarkers()
        {
            for (int i = 0; i < itemsSource.Count; i++)
            {
                levelMarkers[i].SetValue(Panel.ZIndexProperty, 100);
                levelMarkers[i].SetValue(Canvas.TopProperty, itemsSource[i] * scale - levelMarkers[i].Height / 2.0 + topOffset);
                levelMarkers[i].SetValue(Canvas.LeftProperty, axisLine.X1 - levelMarkers[i].Width / 2.0);
            }
        }
        /// <summary>
        /// Both parts read axisLine.X1, so this must follow SetupAxisLine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupPile()
        {
            SetupPileCap();
            SetupPileBody();
        }
        /// <summary>
        /// A 65 by 18 block centred on the axis whose bottom edge sits on the first level: with the
        /// axis at X 175 and the top level at Y 50, Left is 142.5 and Top is 32.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupPileCap()
        {
            pileCap.Height = 18.0;
            pileCap.Width = 65.0;
            pileCap.Fill = fillBrush;
            pileCap.SetValue(Panel.ZIndexProperty, 99);
            pileCap.SetValue(Canvas.TopProperty, itemsSource[0] * scale + topOffset - pileCap.Height);
            pileCap.SetValue(Canvas.LeftProperty, axisLine.X1 - pileCap.Width / 2.0);
        }
        /// <summary>
        /// A 27-unit-wide bar from the first to the last level, half a unit taller than the scaled
        /// span. Its Canvas.Left is read back by CreateDimensionLines, so this must run before
        /// that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupPileBody()
        {
            pileBody.Height = (itemsSource.Last() - itemsSource[0]) * scale + 0.5;
            pileBody.Width = 27.0;
            pileBody.Fill = fillBrush;
            pileBody.SetValue(Panel.ZIndexProperty, 99);
            pileBody.SetValue(Canvas.TopProperty, itemsSource[0] * scale + topOffset);
            pileBody.SetValue(Canvas.LeftProperty, axisLine.X1 - pileBody.Width / 2.0);
        }
        /// <summary>
        /// Builds the width dimension below the pile from the body's Canvas.Left and the last level
        /// marker's Canvas.Top, so SetupPile and SetupLevelMarkers must be done first; Last throws
        /// if no markers exist. From that marker top, the horizontal line is 30 below, the
        /// extension lines span 15 to 35 below, and each tick rises 7 units across 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateDimensionLines()
        {
            dimensionLines[0] = new Line();
            dimensionLines[0].Stroke = lineBrush;
            dimensionLines[0].StrokeThickness = 1.0;
            dimensionLines[1] = new Line();
            dimensionLines[1].Stroke = lineBrush;
            dimensionLines[1].StrokeThickness = 1.0;
            dimensionLines[2] = new Line();
            dimensionLines[2].Stroke = lineBrush;
            dimensionLines[2].StrokeThickness = 1.0;
            dimensionLines[3] = new Line();
            dimensionLines[3].Stroke = lineBrush;
            dimensionLines[3].StrokeThickness = 0.5;
            dimensionLines[4] = new Line();
            dimensionLines[4].Stroke = lineBrush;
            dimensionLines[4].StrokeThickness = 0.5;
            dimensionLines[4].SnapsToDevicePixels = true;
            dimensionLines[0].SetValue(Panel.ZIndexProperty, 99);
            dimensionLines[1].SetValue(Panel.ZIndexProperty, 99);
            dimensionLines[2].SetValue(Panel.ZIndexProperty, 99);
            dimensionLines[3].SetValue(Panel.ZIndexProperty, 99);
            dimensionLines[4].SetValue(Panel.ZIndexProperty, 99);
            double pileLeft = (double)pileBody.GetValue(Canvas.LeftProperty);
            // The last marker's Top is the bottom level's Y minus 2.5, not the level itself, and
            // all offsets below are from that value.
            double pileBottom = (double)levelMarkers.Last<Ellipse>().GetValue(Canvas.TopProperty);
            dimensionLines[0].X1 = pileLeft - 5.0;
            dimensionLines[0].X2 = pileLeft + pileBody.Width + 5.0;
            dimensionLines[0].Y1 = pileBottom + 30.0;
            dimensionLines[0].Y2 = pileBottom + 30.0;
            dimensionLines[1].X1 = pileLeft + 1.0;
            dimensionLines[1].X2 = pileLeft + 1.0;
            dimensionLines[1].Y1 = pileBottom + 15.0;
            dimensionLines[1].Y2 = pileBottom + 35.0;
            dimensionLines[2].X1 = (dimensionLines[2].X2 = pileLeft + pileBody.Width);
            dimensionLines[2].Y1 = pileBottom + 15.0;
            dimensionLines[2].Y2 = pileBottom + 35.0;
            dimensionLines[3].X1 = pileLeft - 2.0;
            dimensionLines[3].X2 = pileLeft + 4.0;
            dimensionLines[3].Y1 = pileBottom + 33.0;
            dimensionLines[3].Y2 = pileBottom + 26.0;
            dimensionLines[4].X1 = pileLeft + pileBody.Width - 3.0;
            dimensionLines[4].X2 = pileLeft + pileBody.Width + 3.0;
            dimensionLines[4].Y1 = pileBottom + 33.0;
            dimensionLines[4].Y2 = pileBottom + 26.0;
        }
        /// <summary>
        /// Positions leaders relative to the axis ends, so SetupAxisLine must have run. Vertical
        /// leaders overshoot the pile by 5 above and 10 below; the horizontal ones mark the bottom
        /// from 30 right of the axis and the top from 50, both out to 100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateLeaderLines()
        {
            {
                leaderLines[0] = new Line();
                leaderLines[0].Stroke = lineBrush;
                leaderLines[0].StrokeThickness = 1.0;
                leaderLines[0].SetValue(Panel.ZIndexProperty, 100);
            }
            {
                leaderLines[1] = new Line();
                leaderLines[1].Stroke = lineBrush;
                leaderLines[1].StrokeThickness = 1.0;
                leaderLines[1].SetValue(Panel.ZIndexProperty, 100);
            }
            {
                leaderLines[2] = new Line();
                leaderLines[2].Stroke = lineBrush;
                leaderLines[2].StrokeThickness = 1.0;
                leaderLines[2].SetValue(Panel.ZIndexProperty, 100);
            }
            {
                leaderLines[3] = new Line();
                leaderLines[3].Stroke = lineBrush;
                leaderLines[3].StrokeThickness = 1.0;
                leaderLines[3].SetValue(Panel.ZIndexProperty, 100);
            }
            leaderLines[0].X1 = axisLine.X1 + 60.0;
            leaderLines[0].X2 = axisLine.X2 + 60.0;
            leaderLines[0].Y1 = axisLine.Y1 - 5.0;
            leaderLines[0].Y2 = axisLine.Y2 + 10.0;
            leaderLines[1].X1 = axisLine.X1 + 90.0;
            leaderLines[1].X2 = axisLine.X2 + 90.0;
            leaderLines[1].Y1 = axisLine.Y1 - 5.0;
            leaderLines[1].Y2 = axisLine.Y2 + 10.0;
            leaderLines[2].X1 = axisLine.X1 + 30.0;
            leaderLines[2].X2 = axisLine.X1 + 100.0;
            leaderLines[2].Y1 = axisLine.Y2;
            leaderLines[2].Y2 = axisLine.Y2;
            leaderLines[3].X1 = axisLine.X1 + 50.0;
            leaderLines[3].X2 = axisLine.X1 + 100.0;
            leaderLines[3].Y1 = axisLine.Y1;
            leaderLines[3].Y2 = axisLine.Y1;
            // The fifth leader exists only with a second segment and marks the Y of itemsSource[0]
            // minus hDepth1. Example: first level 2, hDepth1 4, scale 20, topOffset 10 gives Y =
            // -30.
            if (pileParameters.hDepth2 != 0.0)
            {
                leaderLines[4] = new Line();
                leaderLines[4].Stroke = lineBrush;
                leaderLines[4].StrokeThickness = 1.0;
                leaderLines[4].SetValue(Panel.ZIndexProperty, 100);
                leaderLines[4].X1 = axisLine.X1 + 30.0;
                leaderLines[4].X2 = axisLine.X1 + 70.0;
                leaderLines[4].Y1 = (itemsSource[0] - pileParameters.hDepth1) * scale + topOffset;
                leaderLines[4].Y2 = leaderLines[4].Y1;
            }
        }
        /// <summary>
        /// Places dots on ends set by CreateLeaderLines and CreateDimensionLines, so it must run
        /// after both. Each dot is shifted by its 1.5 radius to centre it: 0 and 1 at the top level
        /// on the two vertical leaders, 2 and 3 at the bottom on the same leaders, 4 and 5 where
        /// the extension lines cross the width dimension.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateDimensionDots()
        {
            for (int i = 0; i < 7; i++)
            {
                dimensionDots.Add(new Ellipse
                {
                    Width = 3.0,
                    Height = 3.0,
                    Fill = lineBrush,
                });
            }
            for (int j = 0; j < 7; j++)
            {
                dimensionDots[j].SetValue(Panel.ZIndexProperty, 100);
            }
            double radius = dimensionDots[0].Width / 2.0;
            dimensionDots[0].SetValue(Canvas.TopProperty, topOffset + itemsSource[0] * scale - radius);
            dimensionDots[1].SetValue(Canvas.TopProperty, topOffset + itemsSource[0] * scale - radius);
            dimensionDots[2].SetValue(Canvas.TopProperty, leaderLines[2].Y1 - radius);
            dimensionDots[3].SetValue(Canvas.TopProperty, leaderLines[2].Y1 - radius);
            dimensionDots[4].SetValue(Canvas.TopProperty, dimensionLines[0].Y1 - radius);
            dimensionDots[5].SetValue(Canvas.TopProperty, dimensionLines[0].Y1 - radius);
            dimensionDots[0].SetValue(Canvas.LeftProperty, leaderLines[0].X1 - radius);
            dimensionDots[1].SetValue(Canvas.LeftProperty, leaderLines[1].X1 - radius);
            dimensionDots[2].SetValue(Canvas.LeftProperty, leaderLines[0].X1 - radius);
            dimensionDots[3].SetValue(Canvas.LeftProperty, leaderLines[1].X1 - radius);
            dimensionDots[4].SetValue(Canvas.LeftProperty, dimensionLines[1].X1 - radius);
            dimensionDots[5].SetValue(Canvas.LeftProperty, dimensionLines[2].X1 - radius);
            // Dot 6 gets no position unless hDepth2 is non-zero, and GetShapes omits it in that
            // case.
            if (pileParameters.hDepth2 != 0.0)
            {
                dimensionDots[6].SetValue(Canvas.TopProperty, topOffset + (itemsSource[0] - pileParameters.hDepth1) * scale - radius);
                dimensionDots[6].SetValue(Canvas.LeftProperty, leaderLines[0].X1 - radius);
            }
        }
        /// <summary>
        /// Creates the four text blocks, fills them from pileParameters, then measures and places
        /// each. A rotated label's Top is the midpoint of the span it annotates plus half its text
        /// width, because the -90 degree rotation about the top-left corner makes text run upward
        /// from Top. Example: midpoint Y 150 and width 40 give Top 170, so the text covers 130 to
        /// 170.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateLabels()
        {
            for (int i = 0; i < 4; i++)
            {
                labels[i] = new TextBlock();
                labels[i].FontSize = 11.0;
                labels[i].Foreground = lineBrush;
                labels[i].SetValue(Panel.ZIndexProperty, 100);
                labels[i].SnapsToDevicePixels = true;
            }
            // Per-quantity values for labels 1 and 3; both are computed even when hDepth2 is zero,
            // though labels[3] is then neither placed nor returned.
            double depthPerQuantity1 = pileParameters.hDepth1 / pileParameters.aQuantity1;
            double depthPerQuantity2 = pileParameters.hDepth2 / pileParameters.aQuantity2;
            // Metric projects show values as stored; otherwise each length is divided by 0.30487
            // before formatting. Formatting uses the current UI culture, so the decimal separator
            // follows it.
            if (GeoCommonUtils.ProjectProperties.GetThis.IsMetricStructureDimension)
            {
                labels[0].Text = pileParameters.bPileSize.ToString("0", CultureInfo.CurrentUICulture.NumberFormat);
                labels[1].Text = pileParameters.aQuantity1 + "-Ø" + depthPerQuantity1.ToString("0.00", CultureInfo.CurrentUICulture.NumberFormat);
                labels[2].Text = (pileParameters.hDepth1 + pileParameters.hDepth2).ToString("0.0", CultureInfo.CurrentUICulture.NumberFormat);
                labels[3].Text = pileParameters.aQuantity2 + "-Ø" + depthPerQuantity2.ToString("0.00", CultureInfo.CurrentUICulture.NumberFormat);
            }
            else
            {
                labels[0].Text = (pileParameters.bPileSize / 0.30487).ToString("0", CultureInfo.CurrentUICulture.NumberFormat);
                labels[1].Text = pileParameters.aQuantity1 + "-Ø" + (depthPerQuantity1 / 0.30487).ToString("0.00", CultureInfo.CurrentUICulture.NumberFormat);
                labels[2].Text = ((pileParameters.hDepth1 + pileParameters.hDepth2) / 0.30487).ToString("0.0", CultureInfo.CurrentUICulture.NumberFormat);
                labels[3].Text = pileParameters.aQuantity2 + "-Ø" + (depthPerQuantity2 / 0.30487).ToString("0.00", CultureInfo.CurrentUICulture.NumberFormat);
            }
            MeasureText(labels[0]);
            // Centres bPileSize over the pile: dimensionLines[0].X1 + 5 is the pile's left edge,
            // plus half the 27 width, minus half the text width; Top is 15 above the dimension
            // line.
            labels[0].SetValue(Canvas.LeftProperty, dimensionLines[0].X1 + 5.0 + pileBody.Width / 2.0 - textWidth / 2.0);
            labels[0].SetValue(Canvas.TopProperty, dimensionLines[0].Y1 - 15.0);
            MeasureText(labels[1]);
            labels[1].RenderTransform = labelRotation;
            labels[1].SetValue(Canvas.LeftProperty, axisLine.X1 + 45.0);
            // Midpoint between itemsSource[0] and itemsSource[0] minus hDepth1. Example: first
            // level 2, hDepth1 4, scale 20, topOffset 10 puts the ends at 50 and -30 and the
            // midpoint at 10, so Top = 10 + textWidth / 2.
            labels[1].SetValue(Canvas.TopProperty, topOffset + -pileParameters.hDepth1 * scale / 2.0 + itemsSource[0] * scale + textWidth / 2.0);
            MeasureText(labels[2]);
            labels[2].RenderTransform = labelRotation;
            labels[2].SetValue(Canvas.LeftProperty, axisLine.X1 + 75.0);
            // Midpoint of the whole pile: with levels 2 and 12, scale 20 and topOffset 10 it is
            // 150.
            labels[2].SetValue(Canvas.TopProperty, topOffset + (itemsSource.Last() - itemsSource[0]) * scale / 2.0 + itemsSource[0] * scale + textWidth / 2.0);
            if (pileParameters.hDepth2 != 0.0)
            {
                MeasureText(labels[3]);
                labels[3].RenderTransform = labelRotation;
                labels[3].SetValue(Canvas.LeftProperty, axisLine.X1 + 45.0);
                // Midpoint of the second segment, between itemsSource[0] minus hDepth1 and that
                // value minus hDepth2.
                labels[3].SetValue(Canvas.TopProperty, topOffset + -pileParameters.hDepth1 * scale + -pileParameters.hDepth2 * scale / 2.0 + itemsSource[0] * scale + textWidth / 2.0);
            }
        }
        /// <summary>
        /// Called from Initialize only when the first level is non-zero. Draws a vertical line at
        /// the leaderLines[1] X from topOffset (level zero) down to the pile top, a dot at its
        /// upper end, and a rotated label showing the negated first level, centred on the line as
        /// in CreateLabels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateElevationMarker()
        {
            {
                elevationLine = new Line();
                elevationLine.Stroke = lineBrush;
                elevationLine.StrokeThickness = 1.0;
                elevationLine.SetValue(Panel.ZIndexProperty, 100);
                elevationLine.X1 = axisLine.X1 + 90.0;
                elevationLine.X2 = axisLine.X2 + 90.0;
                elevationLine.Y1 = topOffset;
                elevationLine.Y2 = axisLine.Y1;
            }
            {
                elevationDot = new Ellipse();
                elevationDot.Width = 3.0;
                elevationDot.Height = 3.0;
                elevationDot.Fill = lineBrush;
                elevationDot.SetValue(Panel.ZIndexProperty, 100);
                double radius = elevationDot.Width / 2.0;
                elevationDot.SetValue(Canvas.TopProperty, topOffset - radius);
                elevationDot.SetValue(Canvas.LeftProperty, axisLine.X1 + 90.0 - radius);
            }
            {
                elevationLabel = new TextBlock();
                elevationLabel.FontSize = 11.0;
                elevationLabel.Foreground = lineBrush;
                elevationLabel.SetValue(Panel.ZIndexProperty, 100);
                elevationLabel.SnapsToDevicePixels = true;
                // Non-metric projects divide by 0.30487 and show three decimals; metric shows two.
                if (!GeoCommonUtils.ProjectProperties.GetThis.IsMetricStructureDimension)
                {
                    elevationLabel.Text = (-itemsSource[0] / 0.30487).ToString("0.000", CultureInfo.CurrentUICulture.NumberFormat);
                }
                else
                {
                    elevationLabel.Text = (-itemsSource[0]).ToString("0.00", CultureInfo.CurrentUICulture.NumberFormat);
                }
                MeasureText(elevationLabel);
                elevationLabel.RenderTransform = labelRotation;
                elevationLabel.SetValue(Canvas.LeftProperty, axisLine.X1 + 75.0);
                elevationLabel.SetValue(Canvas.TopProperty, topOffset + itemsSource[0] * scale / 2.0 + textWidth / 2.0);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<FrameworkElement> GetShapes()
        {
            List<FrameworkElement> list = new List<FrameworkElement>();
            list.Add(axisLine);
            list.Add(pileCap);
            list.Add(pileBody);
            for (int i = 0; i < levelMarkers.Count; i++)
            {
                list.Add(levelMarkers[i]);
            }
            for (int num = 0; num < 3; num++)
            {
                list.Add(dimensionLines[num]);
            }
            // elevationLine is non-null only when the last Initialize created the marker, and that
            // also gates the dot and label.
            if (elevationLine != null)
            {
                list.Add(elevationLine);
                list.Add(elevationDot);
                list.Add(elevationLabel);
            }
            // With hDepth2 zero each loop stops one short, leaving out leaderLines[4], labels[3]
            // and dimensionDots[6], which this layout never places; otherwise every entry goes in.
            if (pileParameters.hDepth2 == 0.0)
            {
                for (int j = 0; j < leaderLines.Length - 1; j++)
                {
                    list.Add(leaderLines[j]);
                }
                for (int k = 0; k < labels.Length - 1; k++)
                {
                    list.Add(labels[k]);
                }
                for (int l = 0; l < dimensionDots.Count - 1; l++)
                {
                    list.Add(dimensionDots[l]);
                }
            }
            else
            {
                for (int m = 0; m < leaderLines.Length; m++)
                {
                    list.Add(leaderLines[m]);
                }
                for (int n = 0; n < labels.Length; n++)
                {
                    list.Add(labels[n]);
                }
                for (int index = 0; index < dimensionDots.Count; index++)
                {
                    list.Add(dimensionDots[index]);
                }
            }
            return list;
        }

        #endregion

        #region UserDefinedMethods
        /// <summary>
        /// Full rebuild for the given width, top offset and scale. Markers and dots are removed
        /// first because their create steps append. The step order matters: each step reads
        /// positions earlier ones set, from the axis through pile, dimension lines, leaders and
        /// labels to the dots.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(double _parentWidth, double _parentTopOffset, double _parentScale)
        {
            for (int i = levelMarkers.Count; i > 0; i--)
            {
                levelMarkers.RemoveAt(i - 1);
            }
            for (int m = dimensionDots.Count; m > 0; m--)
            {
                dimensionDots.RemoveAt(m - 1);
            }
            // Resetting these makes GetShapes drop an old elevation marker when the first level is
            // now zero; elevationLabel keeps its instance because GetShapes gates all three on
            // elevationLine.
            elevationLine = null;
            elevationDot = null;
            scale = _parentScale;
            topOffset = _parentTopOffset;
            parentWidth = _parentWidth;
            SetupAxisLine();
            SetupLevelMarkers();
            SetupPile();
            CreateDimensionLines();
            CreateLeaderLines();
            CreateLabels();
            CreateDimensionDots();
            if (itemsSource[0] != 0.0)
            {
                CreateElevationMarker();
            }
        }
        /// <summary>
        /// Moves the shapes from the last Initialize to a new width, offset and scale by
        /// recomputing the same coordinates, so the element instances from GetShapes keep their
        /// identity. It indexes levelMarkers, dimensionDots and labels, so Initialize must have run
        /// with the same itemsSource count; the rotations set there are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Resize(double _parentWidth, double _parentTopOffset, double _parentScale)
        {
            parentWidth = _parentWidth;
            topOffset = _parentTopOffset;
            scale = _parentScale;
            axisLine.X1 = parentWidth / 2.0 - 25.0;
            axisLine.X2 = parentWidth / 2.0 - 25.0;
            axisLine.Y1 = itemsSource[0] * scale + topOffset;
            axisLine.Y2 = itemsSource[itemsSource.Count - 1] * scale + topOffset;
            for (int i = 0; i < itemsSource.Count; i++)
            {
                levelMarkers[i].SetValue(Canvas.TopProperty, itemsSource[i] * scale - levelMarkers[i].Height / 2.0 + topOffset);
                levelMarkers[i].SetValue(Canvas.LeftProperty, axisLine.X1 - levelMarkers[i].Width / 2.0);
            }
            // Height here adds 2.5 to the scaled span.
            pileBody.Height = (itemsSource.Last() - itemsSource[0]) * scale + 2.5;
            pileCap.SetValue(Canvas.LeftProperty, axisLine.X1 - pileCap.Width / 2.0);
            pileCap.SetValue(Canvas.TopProperty, itemsSource[0] * scale + topOffset - pileCap.Height);
            pileBody.SetValue(Canvas.LeftProperty, axisLine.X1 - pileBody.Width / 2.0);
            pileBody.SetValue(Canvas.TopProperty, itemsSource[0] * scale + topOffset);
            // The 1.5 radius of dimensionDots[0] also serves the elevation dot, which has the same
            // 3-unit size.
            double dotRadius = dimensionDots[0].Width / 2.0;
            double pileLeft = (double)pileBody.GetValue(Canvas.LeftProperty);
            double pileBottom = (double)levelMarkers.Last<Ellipse>().GetValue(Canvas.TopProperty);
            dimensionLines[0].X1 = pileLeft - 5.0;
            dimensionLines[0].X2 = pileLeft + pileBody.Width + 5.0;
            dimensionLines[1].X1 = pileLeft + 1.0;
            dimensionLines[1].X2 = pileLeft + 1.0;
            dimensionLines[2].X1 = pileLeft + pileBody.Width;
            dimensionLines[2].X2 = pileLeft + pileBody.Width;
            dimensionLines[3].X1 = pileLeft - 2.0;
            dimensionLines[3].X2 = pileLeft + 4.0;
            dimensionLines[4].X1 = pileLeft + pileBody.Width - 3.0;
            dimensionLines[4].X2 = pileLeft + pileBody.Width + 3.0;
            dimensionLines[0].Y1 = pileBottom + 30.0;
            dimensionLines[0].Y2 = pileBottom + 30.0;
            dimensionLines[1].Y1 = pileBottom + 15.0;
            dimensionLines[1].Y2 = pileBottom + 35.0;
            dimensionLines[2].Y1 = pileBottom + 15.0;
            dimensionLines[2].Y2 = pileBottom + 35.0;
            dimensionLines[3].Y1 = pileBottom + 33.0;
            dimensionLines[3].Y2 = pileBottom + 26.0;
            dimensionLines[4].Y1 = pileBottom + 33.0;
            dimensionLines[4].Y2 = pileBottom + 26.0;
            leaderLines[0].Y1 = axisLine.Y1 - 5.0;
            leaderLines[0].Y2 = axisLine.Y2 + 10.0;
            leaderLines[1].Y1 = axisLine.Y1 - 5.0;
            leaderLines[1].Y2 = axisLine.Y2 + 10.0;
            leaderLines[2].Y1 = axisLine.Y2;
            leaderLines[2].Y2 = axisLine.Y2;
            leaderLines[3].Y1 = axisLine.Y1;
            leaderLines[3].Y2 = axisLine.Y1;
            leaderLines[0].X1 = axisLine.X1 + 60.0;
            leaderLines[0].X2 = axisLine.X2 + 60.0;
            leaderLines[1].X1 = axisLine.X1 + 90.0;
            leaderLines[1].X2 = axisLine.X2 + 90.0;
            leaderLines[2].X1 = axisLine.X1 + 30.0;
            leaderLines[2].X2 = axisLine.X1 + 100.0;
            leaderLines[3].X1 = axisLine.X1 + 50.0;
            leaderLines[3].X2 = axisLine.X1 + 100.0;
            // Mirrors the hDepth2 branches of CreateLeaderLines, CreateLabels and
            // CreateDimensionDots; leaderLines[4] exists only if Initialize saw a non-zero
            // hDepth2.
            if (pileParameters.hDepth2 != 0.0)
            {
                leaderLines[4].X1 = axisLine.X1 + 30.0;
                leaderLines[4].X2 = axisLine.X1 + 70.0;
                leaderLines[4].Y1 = (itemsSource[0] - pileParameters.hDepth1) * scale + topOffset;
                leaderLines[4].Y2 = leaderLines[4].Y1;
                MeasureText(labels[3]);
                labels[3].SetValue(Canvas.LeftProperty, axisLine.X1 + 45.0);
                labels[3].SetValue(Canvas.TopProperty, topOffset + -pileParameters.hDepth1 * scale + -pileParameters.hDepth2 * scale / 2.0 + itemsSource[0] * scale + textWidth / 2.0);
                dimensionDots[6].SetValue(Canvas.TopProperty, topOffset + (itemsSource[0] - pileParameters.hDepth1) * scale - dotRadius);
                dimensionDots[6].SetValue(Canvas.LeftProperty, leaderLines[0].X1 - dotRadius);
            }
            MeasureText(labels[0]);
            labels[0].SetValue(Canvas.LeftProperty, dimensionLines[0].X1 + 5.0 + pileBody.Width / 2.0 - textWidth / 2.0);
            labels[0].SetValue(Canvas.TopProperty, dimensionLines[0].Y1 - 15.0);
            MeasureText(labels[1]);
            labels[1].SetValue(Canvas.LeftProperty, axisLine.X1 + 45.0);
            labels[1].SetValue(Canvas.TopProperty, topOffset + -pileParameters.hDepth1 * scale / 2.0 + itemsSource[0] * scale + textWidth / 2.0);
            MeasureText(labels[2]);
            labels[2].SetValue(Canvas.LeftProperty, axisLine.X1 + 75.0);
            labels[2].SetValue(Canvas.TopProperty, topOffset + (itemsSource.Last() - itemsSource[0]) * scale / 2.0 + itemsSource[0] * scale + textWidth / 2.0);
            dimensionDots[0].SetValue(Canvas.TopProperty, topOffset + itemsSource[0] * scale - dotRadius);
            dimensionDots[1].SetValue(Canvas.TopProperty, topOffset + itemsSource[0] * scale - dotRadius);
            dimensionDots[2].SetValue(Canvas.TopProperty, leaderLines[2].Y1 - dotRadius);
            dimensionDots[3].SetValue(Canvas.TopProperty, leaderLines[2].Y1 - dotRadius);
            dimensionDots[4].SetValue(Canvas.TopProperty, dimensionLines[0].Y1 - dotRadius);
            dimensionDots[5].SetValue(Canvas.TopProperty, dimensionLines[0].Y1 - dotRadius);
            dimensionDots[0].SetValue(Canvas.LeftProperty, leaderLines[0].X1 - dotRadius);
            dimensionDots[1].SetValue(Canvas.LeftProperty, leaderLines[1].X1 - dotRadius);
            dimensionDots[2].SetValue(Canvas.LeftProperty, leaderLines[0].X1 - dotRadius);
            dimensionDots[3].SetValue(Canvas.LeftProperty, leaderLines[1].X1 - dotRadius);
            dimensionDots[4].SetValue(Canvas.LeftProperty, dimensionLines[1].X1 - dotRadius);
            dimensionDots[5].SetValue(Canvas.LeftProperty, dimensionLines[2].X1 - dotRadius);
            // Relies on CreateElevationMarker having run in Initialize under the same first level,
            // since elevationLine is null otherwise.
            if (itemsSource[0] != 0.0)
            {
                elevationLine.X1 = axisLine.X1 + 90.0;
                elevationLine.X2 = axisLine.X2 + 90.0;
                elevationLine.Y1 = topOffset;
                elevationLine.Y2 = axisLine.Y1;
                elevationDot.SetValue(Canvas.TopProperty, topOffset - dotRadius);
                elevationDot.SetValue(Canvas.LeftProperty, axisLine.X1 + 90.0 - dotRadius);
                MeasureText(elevationLabel);
                elevationLabel.SetValue(Canvas.LeftProperty, axisLine.X1 + 75.0);
                elevationLabel.SetValue(Canvas.TopProperty, topOffset + itemsSource[0] * scale / 2.0 + textWidth / 2.0);
            }
        }
        #endregion
    }
}
