using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;
using BIMCommonUtils.Converters.Units;
using GeoSoilProfile.SoilViewer.Resource;

namespace GeoSoilProfile.SoilViewer
{
    /// <summary>
    /// The pile stiffness chart beside the soil profile: the results (Z, Kxx, Kxy) in pairs of
    /// points per layer, drawn from the depth axis to the right over maxPixelWidth. This piece
    /// holds the chart's fields, its constructor and the helpers the other pieces call.
    /// </summary>
    public partial class KxChart
    {
        /// <summary>
        /// The units the chart shows: stiffness, stress, and depth as a length.
        /// </summary>
        private class ChartUnits
        {
            private readonly RobotUnitSettings settings = new RobotUnitSettings();

            public XElement RobotStress { get { return settings.RobotStress; } }

            public XElement RobotKunit { get { return settings.RobotStress; } }

            public XElement RobotUnit { get { return settings.RobotStructureDimension; } }

            public XElement RobotLength { get { return settings.RobotStructureDimension; } }
        }

        private ChartMode ChartMode { get; set; }

        // The results and the steps between them.
        private readonly ObservableCollection<KResults> resultList;
        private readonly ObservableCollection<kResults> stepList;
        private readonly ChartUnits chartUnits = new ChartUnits();
        private readonly ViewerSettings viewerSettings;

        // Scale (pixels per depth unit), width, largest value, top offset and left edge of the chart.
        private double depthScale;
        private double chartWidth;
        private double maxValue;
        private readonly double chartTop;
        private readonly double chartLeft;

        // Axes (depth, value), their captions and the depth scale bar.
        private readonly Line depthAxisLine = new Line();
        private readonly Line valueAxisLine = new Line();
        private readonly TextBlock valueCaption = new TextBlock();
        private readonly TextBlock depthCaption = new TextBlock();
        private readonly Rectangle depthScaleBar = new Rectangle();

        // Points, the marks of each pair, the lines between points and the level lines of the marks.
        private readonly List<Ellipse> points = new List<Ellipse>();
        private readonly List<Line> marks = new List<Line>();
        private readonly List<Line> graphLines = new List<Line>();
        private readonly List<LevelLine> levelLines = new List<LevelLine>();
        private readonly List<Line> BPAKEHFBCEHJHIDAINPJJINGAKEGMICIMKPJ = new List<Line>();

        // Value, level and node labels, the level of each labelled mark, and the legend.
        private readonly List<TextBlock> valueLabels = new List<TextBlock>();
        private readonly List<TextBlock> levelLabels = new List<TextBlock>();
        private readonly List<TextBlock> nodeLabels = new List<TextBlock>();
        private readonly Dictionary<int, double> levelsByMark = new Dictionary<int, double>();
        private readonly List<TextBlock> legendLabels = new List<TextBlock> { new TextBlock(), new TextBlock(), new TextBlock() };

        // Leader lines, column and water-line symbols, interval symbols and the bottom marker, with
        // the template shapes they copy.
        private readonly List<Line> leaderLines = new List<Line>();
        private readonly List<Polygon> groundWaterColumns = new List<Polygon>();
        private readonly List<Polyline> waterLines = new List<Polyline>();
        private readonly List<Polygon> intervalTips = new List<Polygon>();
        private readonly List<Polyline> intervalLines = new List<Polyline>();
        private readonly Polygon tipTemplate = new Polygon { Points = new PointCollection { new Point(0, 0), new Point(8, 3), new Point(0, 6) } };
        private readonly Polyline waterLineTemplate = new Polyline { Points = new PointCollection { new Point(0, 0), new Point(50, 0) }, StrokeThickness = 1 };
        private readonly Polyline intervalLineTemplate = new Polyline { Points = new PointCollection { new Point(0, 0), new Point(0, 10) }, StrokeThickness = 1 };
        private readonly Polygon bottomMarker = new Polygon { Points = new PointCollection { new Point(0, 0), new Point(8, 3), new Point(0, 6) } };

        // The cone symbols of the point markers.
        private readonly List<Ellipse> ellipseList = new List<Ellipse>();
        private readonly List<Polygon> coneTip = new List<Polygon>();
        private readonly List<Polyline> coneList = new List<Polyline>();
        private readonly Polygon coneTip2 = new Polygon { Points = new PointCollection { new Point(0, 0), new Point(8, 3), new Point(0, 6) } };
        private readonly Polyline coneTip1 = new Polyline { Points = new PointCollection { new Point(0, 3), new Point(20, 3) }, StrokeThickness = 1 };
        private readonly Path ellipsePath = new Path();

        public KxChart(ObservableCollection<KResults> results, ObservableCollection<kResults> steps, List<LevelLine> mainLevelLines, ChartMode chartMode,
            double topOffset, int left, double maxPixelWidth, double segmentation, ViewerSettings vSettings)
        {
            resultList = results;
            stepList = steps;
            ChartMode = chartMode;
            chartTop = topOffset;
            chartLeft = left;
            chartWidth = maxPixelWidth;
            depthScale = segmentation;
            viewerSettings = vSettings;

            foreach (Shape template in new Shape[] { tipTemplate, bottomMarker, coneTip2 })
                template.Fill = vSettings.chartBrush;
            foreach (Shape template in new Shape[] { waterLineTemplate, intervalLineTemplate, coneTip1, depthAxisLine, valueAxisLine })
                template.Stroke = vSettings.chartBrush;
            valueCaption.Foreground = vSettings.chartTextBrush;
            depthCaption.Foreground = vSettings.chartTextBrush;

            SetMaxValue();
            PositionAxes();
            DrawChart();
            CreateLevelLines(mainLevelLines);
        }

        /// <summary>
        /// The largest value of the chart's mode; the value axis spans it.
        /// </summary>
        private void SetMaxValue()
        {
            maxValue = resultList.Count > 0 ? MaX() : 0d;
        }

        private double DepthToY(int index)
        {
            return -resultList[index].Z * depthScale + chartTop;
        }

        private double ValueToX(double value)
        {
            return chartLeft + (maxValue > 0 ? value / maxValue * chartWidth : 0d);
        }

        /// <summary>
        /// The depth axis runs down from the top offset to the deepest point, the value axis right
        /// along the top; both in canvas coordinates.
        /// </summary>
        private void PositionAxes()
        {
            double bottom = resultList.Count > 0 ? DepthToY(resultList.Count - 1) : chartTop;
            depthAxisLine.X1 = depthAxisLine.X2 = chartLeft;
            depthAxisLine.Y1 = chartTop;
            depthAxisLine.Y2 = bottom;
            valueAxisLine.X1 = chartLeft;
            valueAxisLine.X2 = chartLeft + chartWidth;
            valueAxisLine.Y1 = valueAxisLine.Y2 = chartTop;
            Canvas.SetLeft(depthAxisLine, 0d);
            Canvas.SetLeft(valueAxisLine, 0d);
        }

        /// <summary>
        /// One point a result, one mark a pair of points (the layer's value), and a line from each
        /// point to the next.
        /// </summary>
        private void DrawValues()
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                points.Add(new Ellipse { Width = 5d, Height = 5d, Fill = viewerSettings.chartBrush });
                if (i % 2 == 1)
                    marks.Add(new Line { Stroke = viewerSettings.chartBrush, StrokeThickness = 1d });
                if (i > 0)
                    graphLines.Add(new Line { Stroke = viewerSettings.chartBrush, StrokeThickness = 2d });
            }
            PositionPoints();
            PositionMarks();
            PositionLines();
        }

        private void PositionPoints()
        {
            for (int i = 0; i < points.Count; i++)
            {
                Ellipse point = points[i];
                point.SetValue(Panel.ZIndexProperty, 100);
                point.SetValue(Canvas.TopProperty, DepthToY(i) - point.Height / 2d);
                point.SetValue(Canvas.LeftProperty, ValueToX(Y(i)) - point.Width / 2d);
            }
        }

        /// <summary>
        /// A mark runs from the depth axis to the value of its pair, at the pair's lower point.
        /// </summary>
        private void PositionMarks()
        {
            for (int j = 0; j < marks.Count; j++)
            {
                Line mark = marks[j];
                mark.X1 = chartLeft;
                mark.X2 = ValueToX(Y(2 * j + 1));
                mark.Y1 = mark.Y2 = DepthToY(2 * j + 1);
            }
        }

        private void PositionLines()
        {
            for (int v = 0; v < graphLines.Count; v++)
            {
                Line line = graphLines[v];
                line.X1 = ValueToX(Y(v));
                line.X2 = ValueToX(Y(v + 1));
                line.Y1 = DepthToY(v + 1);
                line.Y2 = DepthToY(v);
            }
        }

        private void DrawKValues()
        {
            DrawValues();
            CreateIntervalSymbols();
        }

        private void DrawKLabels()
        {
            CreateNodeLabels();
        }

        private void FinishChart()
        {
            UpdateX();
            CreateGroundWaterObjects();
            UpdateChart();
            ArrangeDepthScale();
            LabelsPositing();
            LayoutLegendLines();
        }

        /// <summary>
        /// When the largest value has changed, the value labels are written again.
        /// </summary>
        private void RefreshValueLabels(double previousMax)
        {
            if (previousMax == maxValue)
                return;
            valueLabels.Clear();
            levelLabels.Clear();
            UpdateX();
        }

        private string FormatValue(double value, XElement unit)
        {
            return UnitsHelper.GetFormattedValue(value, unit);
        }

        private double GetDataValue(int index)
        {
            return Y(index);
        }

        private double GetNodeValue(int index)
        {
            return X(index);
        }

        private XElement GetNodeUnitFactor(ChartUnits units)
        {
            return units.RobotKunit;
        }

        private static double GetAxisLabelTop(Line mark) { return mark.Y1; }

        private static double GetAxisLabelLeft(Line mark) { return mark.X2; }

        private static double GetLevelLabelTop(Line mark) { return mark.Y1; }

        private static double GetLevelLabelLeft(Line mark) { return mark.X1; }

        /// <summary>
        /// A caption of the chart: hidden text, answered by the obfuscator's runtime.
        /// </summary>
        private static string Keynote(int index)
        {
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(index);
        }

        // Accessors the layout code reads and writes the shapes through.
        private static object GetElementValue(DependencyObject element, DependencyProperty property) { return element.GetValue(property); }
        private static double GetHeight(FrameworkElement element) { return element.Height; }
        private static double GetWidth(FrameworkElement element) { return element.Width; }
        private static int GetCount<T>(List<T> list) { return list.Count; }
        private static void SetY1(Line line, double value) { line.Y1 = value; }
        private static void SetY2(Line line, double value) { line.Y2 = value; }
        private static void SetX2(Line line, double value) { line.X2 = value; }
        private static double GetX1(Line line) { return line.X1; }
        private static void SetFill(Shape shape, Brush brush) { shape.Fill = brush; }
        private static void SetWidth(FrameworkElement element, double value) { element.Width = value; }
        private static void SetElementValue(DependencyObject element, DependencyProperty property, object value) { element.SetValue(property, value); }

        // The obfuscator's filler between statements: an empty call and a test that always holds.
        private static void NoOp() { }
        private static bool AlwaysTrue() { return true; }
    }
}
