/*
 * Builds a hover tip for a chart canvas from three elements: a text label, a dotted horizontal
 * guide line and a translucent white backing rectangle. The constructor styles the elements once
 * and hides them. The caller adds the elements from GetShapes to a Canvas. CreateTip then moves
 * all three around a y coordinate and shows them, and DisableTip hides them again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Runtime.CompilerServices;

namespace GeoSoilProfile.SoilViewer
{
    public class ChartTip
    {
        private TextBlock textBlock;
        private Line line;
        private Rectangle rect;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChartTip(double pixelWidth)
        {
            textBlock = new TextBlock();
            line = new Line();
            rect = new Rectangle();

            // Starts hidden, so the shapes can sit on a canvas before any tip is requested.
            SetTipVisible(false);

            textBlock.FontSize = 10;
            textBlock.Foreground = Brushes.Black;
            textBlock.SetValue(Panel.ZIndexProperty, (Int32)1000);

            line.Stroke = Brushes.Black;
            line.StrokeThickness = 1;
            // With a stroke thickness of 1, the dash pattern of 1 on and 3 off draws a dotted
            // line.
            line.StrokeDashArray = new DoubleCollection();
            line.StrokeDashArray.Add(1);
            line.StrokeDashArray.Add(3);
            line.X1 = 0;
            line.X2 = pixelWidth;
            line.SetValue(Panel.ZIndexProperty, (Int32)1000);

            // At 999 the rectangle stays just beneath the text and the line, which are at 1000.
            rect.SetValue(Panel.ZIndexProperty, (Int32)999);
            rect.Height = 26;
            rect.SetValue(Canvas.LeftProperty, 51d);
            rect.Fill = new SolidColorBrush(Color.FromArgb(130, 255, 255, 255));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateTip(double x, double y, double pixelWidth, string text)
        {
            // The text top at y-14 places the label just above the guide line.
            textBlock.SetValue(Canvas.TopProperty, (y - 14));
            textBlock.SetValue(Canvas.LeftProperty, x);
            textBlock.Text = text;
            textBlock.TextWrapping = TextWrapping.Wrap;

            line.X2 = pixelWidth - 10;
            line.Y1 = y;
            line.Y2 = y;

            // With a height of 26, the rectangle spans y-13 to y+13, centred on the line.
            rect.SetValue(Canvas.TopProperty, (y - 13));
            // The rectangle starts at left 51, so a pixelWidth of 400 gives a width of 400-87=313.
            rect.Width = pixelWidth - 35 - 50 - 2;

            SetTipVisible(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTipVisible(bool visible)
        {
            // Collapsed, unlike Hidden, also takes the elements out of layout.
            textBlock.IsEnabled = visible;
            line.IsEnabled = visible;
            rect.IsEnabled = visible;

            textBlock.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            line.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            rect.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableTip()
        {
            SetTipVisible(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<FrameworkElement> GetShapes()
        {
            // Each call returns a new list, but it holds the same three element instances.
            return new List<FrameworkElement>
            {
                textBlock,
                line,
                rect
            };
        }
    }
}
