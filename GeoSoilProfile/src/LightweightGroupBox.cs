/*
 * Draws a content control with a header whose outline geometries follow its size. The template
 * must supply a container and two rectangle geometries, which are read in OnApplyTemplate. After
 * that, each resize of the control sets the main rectangle to the control's full size. Each resize
 * of the container sets the header rectangle to the container's size, shifted right by the
 * container's left margin.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GeoSoilProfile
{
    /// <summary>
    /// Template control for GroupBox with a minimalist header decoration design.
    /// </summary>
    public class LightweightGroupBox : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(LightweightGroupBox), new PropertyMetadata(null));

        public object Header
        {
            get { return (object)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(LightweightGroupBox), new PropertyMetadata(null));

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        public LightweightGroupBox()
            : base()
        {
            DefaultStyleKey = typeof(LightweightGroupBox);
            // The handler writes to mainRectangle, so it relies on OnApplyTemplate having run
            // before the first resize.
            SizeChanged += new SizeChangedEventHandler(LightweightGroupBox_SizeChanged);
        }

        RectangleGeometry mainRectangle;
        RectangleGeometry headerRectangle;
        ContentControl containerContentControl;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            containerContentControl = (ContentControl)GetTemplateChild("PART_Container");
            headerRectangle = (RectangleGeometry)GetTemplateChild("PART_HeaderRectangle");
            mainRectangle = (RectangleGeometry)GetTemplateChild("PART_MainRectangle");

            containerContentControl.SizeChanged += new SizeChangedEventHandler(containerContentControl_SizeChanged);
        }

        void LightweightGroupBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A resize to 200 by 120 gives a rectangle from (0,0) that is 200 by 120.
            mainRectangle.Rect = new Rect(new System.Windows.Point(), e.NewSize);
        }

        void containerContentControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // With a left margin of 10 and a new size of 150 by 20, the rectangle starts at (10,0)
            // and is 150 by 20.
            headerRectangle.Rect = new Rect(new System.Windows.Point(containerContentControl.Margin.Left, 0), e.NewSize);
        }

    }
}
