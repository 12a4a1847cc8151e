/*
 * Draws a vertical soil profile on a WPF canvas. Each layer of the bound data service becomes a
 * coloured section between two depth lines with a thickness arrow, and the canvas can also show a
 * chart, extension shapes, and water and formation lines. Dependency-property callbacks and the
 * source's PropertyChanged event lead into Refresh. Refresh either resizes the existing shapes,
 * rebuilds everything through Draw and AddShapes, or swaps only the water line. Draw fills the
 * shared shape lists and scaleHeight, and later resizes, clicks and tooltips read them, so a full
 * draw must come first; OnRender starts it and keeps retrying while viewerRendered is false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System;
using GeoCommonUtils;
using GeoSoilProfile.SoilViewer.Resource;
using GeoSoilDatabase.DB;
using GeoSoilProfile.Extensions.ExtensionBase;
using BIMCommonUtils.Converters.Units;

namespace GeoSoilProfile.SoilViewer
{
    /// <summary> Soil section viewer. </summary>
    public class SViewer : Canvas
    {
        /// <summary>
        /// Each property is registered under its SV_ name (Extension under its own). The CLR
        /// wrappers below only get and set these values, so bindings and code setters both reach
        /// the callbacks named here.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("SV_ItemsSource",
            typeof(IGeoDataService), typeof(SViewer), new PropertyMetadata(OnSoilItemsSourceChanged));
        /// <summary>
        /// Formation and water levels are depths in the same Z units as the layers. A positive
        /// value is drawn at level zero, as CreateFormationLine and CreateWaterLine clamp it.
        /// </summary>
        public static readonly DependencyProperty FormationSourceProperty = DependencyProperty.Register("SV_FormationSource",
            typeof(double), typeof(SViewer), new PropertyMetadata(OnSoilFormationChanged));
        public static readonly DependencyProperty WaterSourceProperty = DependencyProperty.Register("SV_WaterSource",
            typeof(double), typeof(SViewer), new PropertyMetadata(OnSoilWaterChanged));
        public static readonly DependencyProperty IdProperty =
            DependencyProperty.Register("SV_Id", typeof(int), typeof(SViewer), new PropertyMetadata(0));
        public static readonly DependencyProperty SelectedProfileProperty = DependencyProperty.Register("SV_SelectedProfile",
            typeof(int), typeof(SViewer), new PropertyMetadata(-1));
        public static readonly DependencyProperty WaterLineVisibilityProperty = DependencyProperty.Register("SV_WaterLineVisibility",
            typeof(Visibility), typeof(SViewer), new PropertyMetadata(Visibility.Collapsed, OnWaterLineVisibilityChanged));
        public static readonly DependencyProperty FormationLineVisibilityProperty = DependencyProperty.Register("SV_FormationLineVisibility",
            typeof(Visibility), typeof(SViewer), new PropertyMetadata(Visibility.Collapsed, OnFormationLineVisibilityChanged));
        public static readonly DependencyProperty SectionDescriptionVisibilityProperty = DependencyProperty.Register("SV_SectionDescriptionVisibility",
            typeof(Visibility), typeof(SViewer), new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Both chart collections and the refresh flag share OnKxChartSourceChanged. The chart is
        /// built only when both collections are non-null and non-empty.
        /// </summary>
        public static readonly DependencyProperty KxChartSourceProperty = DependencyProperty.Register("SV_KxChartSource",
            typeof(ObservableCollection<KResults>), typeof(SViewer), new PropertyMetadata(OnKxChartSourceChanged));
        public static readonly DependencyProperty kxChartSourceProperty = DependencyProperty.Register("SV_kxChartSource",
            typeof(ObservableCollection<kResults>), typeof(SViewer), new PropertyMetadata(null, OnKxChartSourceChanged));
        /// <summary>
        /// WPF calls a changed callback only when the value actually differs. Flipping this flag
        /// therefore forces a chart redraw without replacing either collection.
        /// </summary>
        public static readonly DependencyProperty KxChartRefreshProperty = DependencyProperty.Register("SV_KxChartRefresh",
            typeof(bool), typeof(SViewer), new PropertyMetadata(false, OnKxChartSourceChanged));
        /// <summary>
        /// TopOffset and MinScale use an empty callback, so a change only shows at the next full
        /// draw or resize.
        /// </summary>
        public static readonly DependencyProperty TopOffsetProperty =
            DependencyProperty.Register("SV_TopOffset", typeof(double), typeof(SViewer), new PropertyMetadata(0d, OnScaleChanged));
        /// <summary>
        /// MinScale is the smallest depth span fitted into the drawing height. With the default 1,
        /// a profile shallower than 1 unit is drawn as if it were 1 deep instead of being stretched
        /// to fill the canvas.
        /// </summary>
        public static readonly DependencyProperty MinScaleProperty =
            DependencyProperty.Register("SV_MinScale", typeof(double), typeof(SViewer), new PropertyMetadata(1d, OnScaleChanged));
        /// <summary>
        /// Changing the chart mode redraws everything, but only for the viewer whose SV_Id matches
        /// the source's ActiveViewerId.
        /// </summary>
        public static readonly DependencyProperty SV_ChartModeProperty = DependencyProperty.Register("SV_ChartMode",
            typeof(ChartMode), typeof(SViewer), new PropertyMetadata(ChartMode.Kxx, OnChartModeChanged));
        public static readonly DependencyProperty ExtensionProperty = DependencyProperty.Register("Extension",
            typeof(IViewerExtension), typeof(SViewer), new PropertyMetadata(OnExtensionChanged));

        public IGeoDataService SV_ItemsSource
        {
            get { return (IGeoDataService)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public double SV_FormationSource
        {
            get { return (double)GetValue(FormationSourceProperty); }
            set { SetValue(FormationSourceProperty, value); }
        }
        public double SV_WaterSource
        {
            get { return (double)GetValue(WaterSourceProperty); }
            set { SetValue(WaterSourceProperty, value); }
        }
        public int SV_Id
        {
            get { return (int)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }
        public int SV_SelectedProfile
        {
            get { return (int)GetValue(SelectedProfileProperty); }
            set { SetValue(SelectedProfileProperty, value); }
        }
        public Visibility SV_WaterLineVisibility
        {
            get { return (Visibility)GetValue(WaterLineVisibilityProperty); }
            set { SetValue(WaterLineVisibilityProperty, value); }
        }
        public Visibility SV_FormationLineVisibility
        {
            get { return (Visibility)GetValue(FormationLineVisibilityProperty); }
            set { SetValue(FormationLineVisibilityProperty, value); }
        }
        public Visibility SV_SectionDescriptionVisibility
        {
            get { return (Visibility)GetValue(SectionDescriptionVisibilityProperty); }
            set { SetValue(SectionDescriptionVisibilityProperty, value); }
        }
        public ObservableCollection<KResults> SV_KxChartSource
        {
            get { return (ObservableCollection<KResults>)GetValue(KxChartSourceProperty); }
            set { SetValue(KxChartSourceProperty, value); }
        }
        public ObservableCollection<kResults> SV_kxChartSource
        {
            get { return (ObservableCollection<kResults>)GetValue(kxChartSourceProperty); }
            set { SetValue(kxChartSourceProperty, value); }
        }
        public bool SV_KxChartRefresh
        {
            get { return (bool)GetValue(KxChartRefreshProperty); }
            set { SetValue(KxChartRefreshProperty, value); }
        }
        public double SV_TopOffset
        {
            get { return (double)GetValue(TopOffsetProperty); }
            set { SetValue(TopOffsetProperty, value); }
        }
        public double SV_MinScale
        {
            get { return (double)GetValue(MinScaleProperty); }
            set { SetValue(MinScaleProperty, value); }
        }
        public ChartMode SV_ChartMode
        {
            get { return (ChartMode)GetValue(SV_ChartModeProperty); }
            set { SetValue(SV_ChartModeProperty, value); }
        }
        public IViewerExtension Extension
        {
            get { return (IViewerExtension)GetValue(ExtensionProperty); }
            set { SetValue(ExtensionProperty, value); }
        }

        /// <summary>
        /// Private event that SubscribeEvents attaches OnWaterChanged to, detaching first so the
        /// handler is never attached twice.
        /// </summary>
        private event PropertyChangedEventHandler WaterChangedEventHandler;

        private ChartLine chartLine;
        private List<LevelLine> levelLines;
        private List<SoilSection> soilSections;
        private List<VerticalArrow> verticalArrows;
        private KxChart kxChart;
        protected AdditionalLine waterLine;
        protected AdditionalLine formationLine;
        private ChartTip chartTip;
        /// <summary>
        /// Pixels per Z unit. The fallback formula divides by -SV_MinScale, so depths below zero
        /// are negative Z values and scaleHeight is negative. scaleHeight * Z + SV_TopOffset is
        /// therefore the canvas Y of a depth.
        /// </summary>
        private double scaleHeight;
        private bool isDrawingDisabled;
        private SolidColorBrush mainBrush;
        private SolidColorBrush contrastBrush;
        private SolidColorBrush mainTextBrush;
        private ViewerSettings defaultSettings;
        private RobotUnitSettings robotUnits;
        /// <summary>
        /// True once a draw has got past the size checks and created shapes. OnRender,
        /// OnSizeChanged and several callbacks read it to decide between redrawing and waiting.
        /// </summary>
        public bool viewerRendered;
        private Border dimmingBorder;
        private TextBlock lackLayeringSoilBlock;
        /// <summary>
        /// Set when the source's ActiveViewerId differs from SV_Id. An inactive viewer ignores
        /// source changes and size changes.
        /// </summary>
        private bool isViewerInactive;
        private int changeCounter;

        /// <summary>
        /// The brushes must exist before DefaultValuesSetup freezes them and stores them in
        /// defaultSettings.
        /// </summary>
        public SViewer()
        {
            levelLines = new List<LevelLine>();
            soilSections = new List<SoilSection>();
            verticalArrows = new List<VerticalArrow>();
            mainBrush = new SolidColorBrush(Colors.DimGray);
            contrastBrush = new SolidColorBrush(Colors.Black);
            mainTextBrush = new SolidColorBrush(Colors.Black);
            defaultSettings = new ViewerSettings();
            DefaultValuesSetup();
            robotUnits = new RobotUnitSettings();
            // A background makes the whole canvas take the clicks that select a layer.
            Background = Brushes.Transparent;
            SizeChanged += OnSizeChanged;
            MouseMove += OnMouseMove;
            MouseLeave += OnMouseLeave;
            MouseDown += OnMouseDown;
        }

        /// <summary>
        /// Freezing makes the brushes read-only so the same instances can be shared by every shape.
        /// BottomInternalOffset is subtracted from the height in every scale calculation below.
        /// </summary>
        private void DefaultValuesSetup()
        {
            mainBrush.Freeze();
            contrastBrush.Freeze();
            mainTextBrush.Freeze();
            defaultSettings.arrowBrush = mainBrush;
            defaultSettings.chartBrush = mainBrush;
            defaultSettings.strokeBrush = mainBrush;
            defaultSettings.mainTextBrush = contrastBrush;
            defaultSettings.levelLineBrush = contrastBrush;
            defaultSettings.chartTextBrush = mainTextBrush;
            defaultSettings.BottomInternalOffset = 10;
            defaultSettings.RightInternalOffset = 15;
        }

        /// <summary>
        /// Returns true only when a full draw built shapes for AddShapes to add, or in Water mode
        /// when a water line exists. Returning false tells Refresh to add nothing, either because
        /// nothing could be drawn or because the single-item path already added its own shapes.
        /// </summary>
        private bool Draw(ViewerMode e)
        {
            if (SV_ItemsSource == null)
                return false;
            // An empty source wipes whatever an earlier draw left on the canvas.
            if (SV_ItemsSource.GetCollection().Count <= 0)
            {
                if (InternalChildren.Count > 0)
                    ClearShapes(ViewerMode.DrawEverything);
                return false;
            }
            // A single item means there are no layers to show. Only the zero line, the chart axis,
            // the extension shapes and a dimmed message band are drawn.
            if (SV_ItemsSource.GetCollection().Count == 1)
            {
                // Before layout the height is 0. viewerRendered stays false, so the next OnRender
                // tries again.
                if (ActualHeight == 0)
                {
                    viewerRendered = false;
                    return false;
                }
                viewerRendered = true;
                if (InternalChildren.Count > 0)
                    ClearShapes(ViewerMode.DrawEverything);
                levelLines.Clear();
                waterLine = null;
                // With no bottom layer, the scale fits SV_MinScale of depth into the height.
                // Example: height 500, top offset 20 and bottom offset 10 leave 470 px, and
                // MinScale 1 gives scaleHeight -470.
                scaleHeight = (ActualHeight - SV_TopOffset - defaultSettings.BottomInternalOffset) / -SV_MinScale;
                chartLine = new ChartLine(ActualHeight - defaultSettings.BottomInternalOffset, ActualWidth, SV_TopOffset, -scaleHeight, defaultSettings);
                if (Extension != null)
                    Extension.Initialize(ActualWidth, SV_TopOffset, scaleHeight);
                // Example: width 400 gives a 340-wide band at left 400/2 - 170 + 18 = 48, placed
                // at 45% of the height. ZIndex 300 keeps it above the other shapes.
                dimmingBorder = new Border();
                dimmingBorder.Background = new SolidColorBrush(Color.FromArgb(160, 145, 145, 145));
                dimmingBorder.Width = ActualWidth - 60;
                dimmingBorder.Height = 40;
                dimmingBorder.BorderThickness = new Thickness(0);
                lackLayeringSoilBlock = new TextBlock();
                lackLayeringSoilBlock.Text = GeoSoilDatabase.Resource.Strings.GeoSoilProfile_LackLayeringSoil;
                lackLayeringSoilBlock.FontSize = 16;
                lackLayeringSoilBlock.Foreground = new SolidColorBrush(Colors.White);
                lackLayeringSoilBlock.Width = ActualWidth - 60;
                lackLayeringSoilBlock.FontFamily = new FontFamily("");
                lackLayeringSoilBlock.TextAlignment = TextAlignment.Center;
                lackLayeringSoilBlock.HorizontalAlignment = HorizontalAlignment.Center;
                lackLayeringSoilBlock.VerticalAlignment = VerticalAlignment.Center;
                dimmingBorder.Child = lackLayeringSoilBlock;
                dimmingBorder.SetValue(Panel.ZIndexProperty, 300);
                lackLayeringSoilBlock.SetValue(Panel.ZIndexProperty, 300);
                dimmingBorder.SetValue(Canvas.TopProperty, ActualHeight * 0.45);
                dimmingBorder.SetValue(Canvas.LeftProperty, ActualWidth / 2 - (ActualWidth - 60) / 2 + 18);
                InternalChildren.Add(dimmingBorder);
                // The first level line is the zero line at the top offset, labelled 0. Every other
                // line reuses its X1.
                levelLines.Add(new LevelLine(this, 30, SV_TopOffset, 0d.ToString("", CultureInfo.CurrentCulture.NumberFormat), defaultSettings, false));
                foreach (var item in levelLines[0].GetLevelLineShapes())
                    InternalChildren.Add(item);
                foreach (var item in chartLine.GetChartShapes())
                    InternalChildren.Add(item);
                if (Extension != null)
                    foreach (var item in Extension.GetShapes())
                        InternalChildren.Add(item);
                // Returns false so that Refresh does not call AddShapes on top of the shapes added
                // here.
                return false;
            }
            if (ActualHeight != 0)
            {
                // The bottom layer sits at index Count - 2, and its Z sets the scale; the last
                // item of the collection is not drawn as a layer. Example: 470 px and a bottom Z
                // of -10 give -47, kept because 47 < 470/1. A bottom Z of -0.5 would give -940, so
                // the clamp replaces it with -470.
                scaleHeight = (ActualHeight - SV_TopOffset - defaultSettings.BottomInternalOffset) / SV_ItemsSource.GetCollection()[SV_ItemsSource.GetCollection().Count - 2].Z;
                scaleHeight = -scaleHeight < ((ActualHeight - SV_TopOffset - defaultSettings.BottomInternalOffset) / SV_MinScale) ? scaleHeight :
                    (ActualHeight - SV_TopOffset - defaultSettings.BottomInternalOffset) / -SV_MinScale;
            }
            else
                scaleHeight = double.PositiveInfinity;
            // A bottom Z of 0 gives an infinite scale, and a zero height is forced to infinity
            // above. Either case leaves the viewer unrendered.
            if (double.IsInfinity(scaleHeight) || scaleHeight == 0)
            {
                viewerRendered = false;
                return false;
            }
            // In Water mode only the water line is rebuilt with the fresh scale. Any other mode
            // except DrawEverything, such as ResizeContent, draws nothing here.
            if (e != ViewerMode.DrawEverything)
            {
                if (e != ViewerMode.Water)
                    return false;
                CreateWaterLine(scaleHeight);
                return waterLine != null;
            }
            viewerRendered = true;
            // A full draw drops all children and rebuilds every shape list from scratch.
            if (InternalChildren.Count > 0)
                ClearShapes(e);
            chartTip = null;
            waterLine = null;
            formationLine = null;
            kxChart = null;
            levelLines.Clear();
            soilSections.Clear();
            verticalArrows.Clear();
            chartTip = new ChartTip(ActualWidth);
            levelLines.Add(new LevelLine(this, 30, SV_TopOffset, 0d.ToString("", CultureInfo.CurrentCulture.NumberFormat), defaultSettings, false));
            // Preparing soil sections and viewer stuff (in that order)
            for (int i = 0; i < SV_ItemsSource.GetCollection().Count - 2; i++)
            {
                // Line i+1 is placed at layer i's own Z, so Z is the layer's bottom depth.
                // Example: Z -2 with scaleHeight -47 and top offset 20 gives y = 114. Non-metric
                // projects show Z and H divided by 0.30487.
                levelLines.Add(new LevelLine(this, levelLines[0].X1, scaleHeight * SV_ItemsSource.GetCollection()[i].Z + SV_TopOffset,
                    ProjectProperties.GetThis.IsMetricStructureDimension ?
                    SV_ItemsSource.GetCollection()[i].Z.ToString("", CultureInfo.CurrentCulture.NumberFormat) :
                    (SV_ItemsSource.GetCollection()[i].Z / 0.30487).ToString("", CultureInfo.CurrentCulture.NumberFormat), defaultSettings, false));
                // The section fills the gap between the layer's top and bottom lines. Its colour
                // comes from G_Color, its text joins the name, the soil type text and G_IDIL, and
                // its number is 1-based.
                soilSections.Add(new SoilSection(levelLines[i], levelLines[i + 1], ToColor(((GeoSoilEntity)SV_ItemsSource.GetCollection()[i]).G_Color),
                    SV_SectionDescriptionVisibility, string.Concat("", ((GeoSoilEntity)SV_ItemsSource.GetCollection()[i]).G_Name, GetSoilTypeText(i),
                    ((GeoSoilEntity)SV_ItemsSource.GetCollection()[i]).G_IDIL.ToString("", CultureInfo.CurrentUICulture.NumberFormat)),
                    ((GeoSoilEntity)SV_ItemsSource.GetCollection()[i]).G_Symbol, (i + 1).ToString(), 20, defaultSettings));
                verticalArrows.Add(new VerticalArrow(levelLines[i], levelLines[i + 1], 5,
                    ProjectProperties.GetThis.IsMetricStructureDimension ?
                    SV_ItemsSource.GetCollection()[i].H.ToString("", CultureInfo.CurrentCulture.NumberFormat) :
                    (SV_ItemsSource.GetCollection()[i].H / 0.30487).ToString("", CultureInfo.CurrentCulture.NumberFormat), defaultSettings, false));
            }
            // The bottom layer goes through AddBottomLayer, which passes true as the last flag to
            // its line and arrow where the upper layers pass false.
            AddBottomLayer(SV_ItemsSource.GetCollection().Count - 2);
            chartLine = new ChartLine(ActualHeight - defaultSettings.BottomInternalOffset, ActualWidth, SV_TopOffset, -scaleHeight, defaultSettings);
            if (Extension != null)
                Extension.Initialize(ActualWidth, SV_TopOffset, scaleHeight);
            // The chart takes both result collections plus the level lines just built. It is
            // placed at left 90 and spans a third of the width.
            if (SV_KxChartSource != null && SV_kxChartSource != null)
            {
                if (SV_KxChartSource.Count > 0 && SV_kxChartSource.Count > 0)
                    kxChart = new KxChart(SV_KxChartSource, SV_kxChartSource, levelLines, SV_ChartMode, SV_TopOffset, 90, ActualWidth / 3, -scaleHeight, defaultSettings);
            }
            // Formation is built before water, and AddShapes adds the water line last. The
            // water-only update relies on the water shapes being at the end of the children.
            CreateFormationLine(scaleHeight);
            CreateWaterLine(scaleHeight);
            return true;
        }

        /// <summary>
        /// Builds the last level line, section and arrow for the layer at index. It must run after
        /// the loop so that levelLines[index] exists and the new line lands at index + 1.
        /// </summary>
        private void AddBottomLayer(int index)
        {
            levelLines.Add(new LevelLine(this, levelLines[0].X1, scaleHeight * SV_ItemsSource.GetCollection()[index].Z + SV_TopOffset,
                ProjectProperties.GetThis.IsMetricStructureDimension ?
                SV_ItemsSource.GetCollection()[index].Z.ToString("", CultureInfo.CurrentCulture.NumberFormat) :
                (SV_ItemsSource.GetCollection()[index].Z / 0.30487).ToString("", CultureInfo.CurrentCulture.NumberFormat), defaultSettings, true));
            soilSections.Add(new SoilSection(levelLines[index], levelLines[index + 1], ToColor(((GeoSoilEntity)SV_ItemsSource.GetCollection()[index]).G_Color),
                SV_SectionDescriptionVisibility, string.Concat("", ((GeoSoilEntity)SV_ItemsSource.GetCollection()[index]).G_Name, GetSoilTypeText(index),
                ((GeoSoilEntity)SV_ItemsSource.GetCollection()[index]).G_IDIL.ToString("", CultureInfo.CurrentUICulture.NumberFormat)),
                ((GeoSoilEntity)SV_ItemsSource.GetCollection()[index]).G_Symbol, (index + 1).ToString(), 20, defaultSettings));
            verticalArrows.Add(new VerticalArrow(levelLines[index], levelLines[index + 1], 5,
                ProjectProperties.GetThis.IsMetricStructureDimension ?
                SV_ItemsSource.GetCollection()[index].H.ToString("", CultureInfo.CurrentCulture.NumberFormat) :
                (SV_ItemsSource.GetCollection()[index].H / 0.30487).ToString("", CultureInfo.CurrentCulture.NumberFormat), defaultSettings, true));
        }

        /// <summary>
        /// Builds formationLine from levelLines[0] with its own settings that set only a dark red
        /// line brush, or clears it. AddShapes skips a null line.
        /// </summary>
        private void CreateFormationLine(double scale)
        {
            double level = SV_FormationSource > 0 ? 0d : SV_FormationSource;
            // The line is drawn only when it lies at or above the bottom layer and is visible.
            // Example: level -3 with bottom Z -10 is drawn at y = scale * -3 + top; level -12 is
            // not drawn.
            if (levelLines.Count > 0 && level >= SV_ItemsSource.GetCollection()[SV_ItemsSource.GetCollection().Count - 2].Z &&
                SV_FormationLineVisibility == Visibility.Visible)
            {
                ViewerSettings settings = new ViewerSettings();
                settings.levelLineBrush = new SolidColorBrush(Colors.DarkRed);
                formationLine = new AdditionalLine(levelLines[0], scale * level + SV_TopOffset,
                    ProjectProperties.GetThis.IsMetricStructureDimension ?
                    level.ToString("", CultureInfo.CurrentCulture.NumberFormat) :
                    (level / 0.30487).ToString("", CultureInfo.CurrentCulture.NumberFormat), settings, true);
            }
            else
                formationLine = null;
        }

        /// <summary>
        /// Same rule as the formation line, with a blue brush and the SV_WaterSource level.
        /// Draw(Water) reports success when this leaves waterLine non-null.
        /// </summary>
        private void CreateWaterLine(double scale)
        {
            double level = SV_WaterSource > 0 ? 0d : SV_WaterSource;
            if (levelLines.Count > 0 && level >= SV_ItemsSource.GetCollection()[SV_ItemsSource.GetCollection().Count - 2].Z &&
                SV_WaterLineVisibility == Visibility.Visible)
            {
                ViewerSettings settings = new ViewerSettings();
                settings.levelLineBrush = new SolidColorBrush(Colors.Blue);
                waterLine = new AdditionalLine(levelLines[0], scale * level + SV_TopOffset,
                    ProjectProperties.GetThis.IsMetricStructureDimension ?
                    level.ToString("", CultureInfo.CurrentCulture.NumberFormat) :
                    (level / 0.30487).ToString("", CultureInfo.CurrentCulture.NumberFormat), settings, true);
            }
            else
                waterLine = null;
        }

        /// <summary>
        /// Static entry point used by the dependency-property callbacks to reach the instance's
        /// Refresh.
        /// </summary>
        public static void Draw(SViewer viewer, ViewerMode viewerMode) => viewer.Refresh(viewerMode);

        /// <summary>
        /// Dispatches on mode. ResizeContent moves existing shapes, DrawEverything rebuilds and
        /// adds every shape, and Water appends a newly built water line.
        /// </summary>
        private void Refresh(ViewerMode e)
        {
            changeCounter++;
            if (e == ViewerMode.ResizeContent && SV_ItemsSource != null)
            {
                // This scale is the no-layer case and is used as is when there are no layers. With
                // layers it is recomputed just below.
                scaleHeight = (ActualHeight - SV_TopOffset - defaultSettings.BottomInternalOffset) / -SV_MinScale;
                // With zero or one item only the shapes of the single-item draw exist. The axis,
                // the extension, the message band and the zero line are moved and nothing else.
                if (SV_ItemsSource.GetCollection().Count <= 1)
                {
                    chartLine.Resize(ActualWidth, ActualHeight - defaultSettings.BottomInternalOffset, scaleHeight, SV_TopOffset);
                    if (Extension != null)
                        Extension.Resize(ActualWidth, SV_TopOffset, scaleHeight);
                    if (dimmingBorder != null)
                    {
                        dimmingBorder.Width = ActualWidth - 60;
                        dimmingBorder.SetValue(Canvas.LeftProperty, ActualWidth / 2 - dimmingBorder.Width / 2 + 18);
                        dimmingBorder.SetValue(Canvas.TopProperty, ActualHeight * 0.45);
                    }
                    levelLines[0].Resize(ActualWidth, SV_TopOffset);
                    return;
                }
                // Same fitting and MinScale clamp as in Draw, so resized shapes match a fresh
                // draw.
                scaleHeight = (ActualHeight - SV_TopOffset - defaultSettings.BottomInternalOffset) / SV_ItemsSource.GetCollection()[SV_ItemsSource.GetCollection().Count - 2].Z;
                scaleHeight = -scaleHeight < ((ActualHeight - SV_TopOffset - defaultSettings.BottomInternalOffset) / SV_MinScale) ? scaleHeight :
                    ((ActualHeight - SV_TopOffset - defaultSettings.BottomInternalOffset)) / -SV_MinScale;
                chartLine.Resize(ActualWidth, ActualHeight - defaultSettings.BottomInternalOffset, scaleHeight, SV_TopOffset);
                if (levelLines.Count > 0)
                    levelLines[0].Resize(ActualWidth, SV_TopOffset);
                // Count - 1 iterations cover every drawn layer, bottom layer included. Line i+1
                // moves to layer i's new Y, then its arrow and section follow the lines they hang
                // between.
                for (int i = 0; i < SV_ItemsSource.GetCollection().Count - 1; i++)
                {
                    levelLines[i + 1].Resize(ActualWidth, scaleHeight * SV_ItemsSource.GetCollection()[i].Z + SV_TopOffset);
                    verticalArrows[i].Resize();
                    soilSections[i].Resize(20);
                }
                if (Extension != null)
                    Extension.Resize(ActualWidth, SV_TopOffset, scaleHeight);
                if (kxChart != null)
                    kxChart.Resize(ActualWidth / 3, scaleHeight, levelLines);
                // The extra lines are moved only if they exist and are still visible, using the
                // new scale and their source level.
                if (formationLine != null && SV_FormationLineVisibility == Visibility.Visible)
                    formationLine.Resize(ActualWidth, scaleHeight * SV_FormationSource + SV_TopOffset);
                if (waterLine != null && SV_WaterLineVisibility == Visibility.Visible)
                    waterLine.Resize(ActualWidth, scaleHeight * SV_WaterSource + SV_TopOffset);
                return;
            }
            // AddShapes runs only when Draw reports a full set of shapes.
            if (e == ViewerMode.DrawEverything && Draw(e))
            {
                AddShapes();
                return;
            }
            // A water-only redraw adds the new water line shapes last.
            if (e == ViewerMode.Water && Draw(e))
                foreach (var item in waterLine.GetLevelLineShapes())
                    InternalChildren.Add(item);
        }

        /// <summary>
        /// Children are added in drawing order: later children are painted over earlier ones at
        /// equal ZIndex. The water line is added last so that ClearShapes can remove it from the
        /// end.
        /// </summary>
        private void AddShapes()
        {
            TextBlock unitBlock = new TextBlock();
            unitBlock.Text = ProjectProperties.GetThis.IsMetricStructureDimension ? "" : "";
            unitBlock.SetValue(Canvas.TopProperty, 0d);
            unitBlock.SetValue(Canvas.LeftProperty, 10d);
            InternalChildren.Add(unitBlock);
            foreach (var item in chartTip.GetShapes())
                InternalChildren.Add(item);
            foreach (var levelLine in levelLines)
                foreach (var item in levelLine.GetLevelLineShapes())
                    InternalChildren.Add(item);
            foreach (var soilSection in soilSections)
                foreach (var item in soilSection.GetSoilSectionShapes())
                    InternalChildren.Add(item);
            foreach (var arrow in verticalArrows)
                foreach (var item in arrow.GetArrowShapes())
                    InternalChildren.Add(item);
            foreach (var item in chartLine.GetChartShapes())
                InternalChildren.Add(item);
            if (Extension != null)
                foreach (var item in Extension.GetShapes())
                    InternalChildren.Add(item);
            if (kxChart != null)
                foreach (var item in kxChart.GetShapes())
                    InternalChildren.Add(item);
            if (formationLine != null)
                foreach (var item in formationLine.GetLevelLineShapes())
                    InternalChildren.Add(item);
            if (waterLine != null)
                foreach (var item in waterLine.GetLevelLineShapes())
                    InternalChildren.Add(item);
        }

        /// <summary>
        /// Static helper used by the water callbacks to clear before redrawing.
        /// </summary>
        private static void RemoveShapes(SViewer viewer, ViewerMode viewerMode) => viewer.ClearShapes(viewerMode);

        /// <summary>
        /// DrawEverything removes every child. Any other mode removes only the trailing water line
        /// shapes.
        /// </summary>
        private void ClearShapes(ViewerMode e)
        {
            if (e == ViewerMode.DrawEverything)
            {
                // Removing from the end keeps the remaining indices valid while the loop runs.
                for (int i = InternalChildren.Count; i > 0; i--)
                    InternalChildren.RemoveAt(i - 1);
                return;
            }
            // Nothing is removed when no water line was drawn or the canvas is empty.
            if (waterLine == null || InternalChildren.Count <= 0)
                return;
            // Removes the last three children, which the add order above leaves as the water
            // line's shapes.
            InternalChildren.RemoveAt(InternalChildren.Count - 1);
            InternalChildren.RemoveAt(InternalChildren.Count - 1);
            InternalChildren.RemoveAt(InternalChildren.Count - 1);
        }

        /// <summary>
        /// Unpacks a 0xRRGGBB value. Example: 0x3366CC gives red 0x33 = 51, green 0x66 = 102 and
        /// blue 0xCC = 204.
        /// </summary>
        private Color ToColor(long e) => Color.FromRgb((byte)((e & 16711680) >> 16), (byte)((e & 65280) >> 8), (byte)(e & 255));

        /// <summary>
        /// The key passed by OnSoilItemsSourceChanged attaches the source's PropertyChanged
        /// handler. The other key attaches the water handler once.
        /// </summary>
        private void SubscribeEvents(string eventName)
        {
            if (eventName == "Yq5Dm" && SV_ItemsSource != null)
                SV_ItemsSource.PropertyChanged += OnItemsSourcePropertyChanged;
            if (eventName == "cU")
            {
                if (WaterChangedEventHandler != null)
                    WaterChangedEventHandler -= OnWaterChanged;
                WaterChangedEventHandler += OnWaterChanged;
            }
        }

        public void ChangeIsDrawingDisabled(bool isDisabled) => isDrawingDisabled = isDisabled;

        /// <summary>
        /// Picks one of two fixed texts by G_IsCohesive. The result sits between the name and
        /// G_IDIL in the section label.
        /// </summary>
        private string GetSoilTypeText(int index) => ((GeoSoilEntity)SV_ItemsSource.GetCollection()[index]).G_IsCohesive ? "uU6H26bgNtAac16kehYOB" : "EfrIQDCvHIVHSUtxn8NEo";

        /// <summary>
        /// Resizing moves the existing shapes in place instead of rebuilding them, and only after a
        /// successful draw on the active viewer.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!isViewerInactive && viewerRendered)
                Refresh(ViewerMode.ResizeContent);
        }

        /// <summary>
        /// With a chart, hovering inside its depth range shows a tooltip. Without a chart or
        /// extension, hovering over the layers shows a hand cursor to signal a clickable layer.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            double y = e.GetPosition(this).Y;
            double x = e.GetPosition(this).X;
            if (kxChart != null && SV_KxChartSource != null && SV_kxChartSource != null)
            {
                if (SV_KxChartSource.Count <= 0 || SV_kxChartSource.Count <= 0)
                    return;
                // The tip is shown only between the first and last chart depths and horizontally
                // between 50 px and 35 px short of the right edge.
                if (y > scaleHeight * SV_KxChartSource[SV_KxChartSource.Count - 1].Z + SV_TopOffset ||
                    y < scaleHeight * SV_KxChartSource[0].Z + SV_TopOffset || !(x > 50) || !(x < ActualWidth - 35))
                {
                    chartTip.DisableTip();
                    return;
                }
                // The chart receives the Y relative to the top offset, matching how its depths
                // were scaled.
                chartTip.CreateTip(ActualWidth / 2 - 15, y, ActualWidth, kxChart.GenerateTip(y - SV_TopOffset));
                return;
            }
            // When an extension is present, the cursor is left alone.
            if (Extension != null)
                return;
            if (SV_ItemsSource.GetCollection().Count <= 1)
                return;
            // Inside the layer area and the same horizontal band the cursor becomes a hand;
            // outside it the override is cleared.
            if (y > scaleHeight * SV_ItemsSource.GetCollection()[SV_ItemsSource.GetCollection().Count - 2].Z + SV_TopOffset ||
                y < SV_TopOffset || !(x > 50) || !(x < ActualWidth - 35))
                e.MouseDevice.OverrideCursor = null;
            else
                e.MouseDevice.OverrideCursor = Cursors.Hand;
        }

        /// <summary>
        /// chartTip is null until the first full draw, so a leave event before that does nothing.
        /// </summary>
        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (chartTip == null)
                return;
            e.MouseDevice.OverrideCursor = null;
            chartTip.DisableTip();
        }

        /// <summary>
        /// Selects the first item whose bottom Y lies below the click. Example: scale -47, top 20
        /// and Z values -2 and -5 give Ys 114 and 255, so a click at y 200 selects index 1. A click
        /// above the first bottom selects 0.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            double y = e.GetPosition(this).Y;
            int count = SV_ItemsSource.GetCollection().Count;
            if (y < SV_ItemsSource.GetCollection()[0].Z * scaleHeight + SV_TopOffset)
                SV_SelectedProfile = 0;
            else
            {
                for (int i = 0; i < count; i++)
                {
                    if (SV_ItemsSource.GetCollection()[i].Z * scaleHeight + SV_TopOffset > y)
                    {
                        SV_SelectedProfile = i;
                        break;
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Only the active viewer redraws on source changes. The inactive flag is refreshed only
        /// when ActiveViewerId itself changes, and the source's IsDrawingDisabled suppresses the
        /// redraw.
        /// </summary>
        private void OnItemsSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ActiveViewerId")
                isViewerInactive = SV_ItemsSource.ActiveViewerId != SV_Id;
            if (isViewerInactive)
                return;
            if (SV_ItemsSource.IsDrawingDisabled)
                return;
            Refresh(ViewerMode.DrawEverything);
        }

        private void OnWaterChanged(object sender, PropertyChangedEventArgs e) => Refresh(ViewerMode.Water);

        /// <summary>
        /// A new source is subscribed to at once but drawn only if the viewer has rendered before;
        /// otherwise OnRender performs the first draw.
        /// </summary>
        private static void OnSoilItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SViewer viewer = (SViewer)d;
            viewer.SubscribeEvents("Yq5Dm");
            if (viewer.viewerRendered)
                Draw(viewer, ViewerMode.DrawEverything);
        }

        /// <summary>
        /// Waits for the first render, a source and active status before rebuilding with the new
        /// chart data.
        /// </summary>
        private static void OnKxChartSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SViewer viewer = (SViewer)d;
            if (!viewer.viewerRendered)
                return;
            if (viewer.SV_ItemsSource == null)
                return;
            if (viewer.SV_ItemsSource.ActiveViewerId != viewer.SV_Id)
                return;
            Draw(viewer, ViewerMode.DrawEverything);
        }

        /// <summary>
        /// Unlike the chart-source callback, this one does not wait for viewerRendered.
        /// </summary>
        private static void OnChartModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SViewer viewer = (SViewer)d;
            if (viewer.SV_ItemsSource == null)
                return;
            if (viewer.SV_ItemsSource.ActiveViewerId != viewer.SV_Id)
                return;
            Draw(viewer, ViewerMode.DrawEverything);
        }

        /// <summary>
        /// Clears the old water shapes first, then appends the line rebuilt at the new level.
        /// </summary>
        private static void OnSoilWaterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RemoveShapes((SViewer)d, ViewerMode.Water);
            Draw((SViewer)d, ViewerMode.Water);
        }

        /// <summary>
        /// A formation change rebuilds everything, so the new line takes its place in the normal
        /// add order.
        /// </summary>
        private static void OnSoilFormationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SViewer viewer = (SViewer)d;
            if (!viewer.viewerRendered)
                return;
            if (viewer.SV_ItemsSource == null)
                return;
            if (viewer.SV_ItemsSource.ActiveViewerId != viewer.SV_Id)
                return;
            Draw(viewer, ViewerMode.DrawEverything);
        }

        /// <summary>
        /// Showing or hiding the water line uses the same remove-then-append path as a level
        /// change.
        /// </summary>
        private static void OnWaterLineVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RemoveShapes((SViewer)d, ViewerMode.Water);
            Draw((SViewer)d, ViewerMode.Water);
        }

        /// <summary>
        /// Formation visibility triggers a full redraw with no rendered or active-viewer checks.
        /// </summary>
        private static void OnFormationLineVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => Draw((SViewer)d, ViewerMode.DrawEverything);

        private static void OnScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        /// <summary>
        /// A new extension is drawn only once the viewer has rendered, so Initialize always sees a
        /// laid-out size.
        /// </summary>
        private static void OnExtensionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (((SViewer)d).viewerRendered)
                Draw((SViewer)d, ViewerMode.DrawEverything);
        }

        /// <summary>
        /// Until a draw succeeds, each render pass retries the full draw. Once viewerRendered is
        /// true, rendering falls back to the base canvas.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            if (viewerRendered)
                base.OnRender(dc);
            else
                Refresh(ViewerMode.DrawEverything);
        }
    }
}
