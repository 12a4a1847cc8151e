/*
 * Draws a thin horizontal level line with a small triangle near its right end, reusing LevelLine
 * for the line and its text. GetShapes takes the base shapes, may drop the first one, rebuilds the
 * triangle from the line's current X2 and Y1, and adds it. Resize moves the line and then rebuilds
 * the triangle, so the arrow stays with the line.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GeoSoilProfile.SoilViewer
{
    public class AdditionalLine : LevelLine
    {
        /// <summary>
        /// Triangle that is rebuilt from the line's end point and added after the base shapes.
        /// </summary>
        Polygon arrowPolygon = new Polygon();
        /// <summary>
        /// When false, GetShapes leaves out the first shape the base class returns.
        /// </summary>
        bool left = true;

        /// <summary>
        /// A level line across the width of <paramref name="topLevel"/> at Y, with an arrow;
        /// <paramref name="left"/> keeps the line's left part.
        /// </summary>
        public AdditionalLine(LevelLine topLevel, double Y, string description, ViewerSettings vSettings, bool left)
            : base(topLevel.X1, topLevel.X2, Y, description, vSettings)
        {
            this.left = left;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void SetStroke(SolidColorBrush newColor)
        {
            base.SetStroke(newColor);

            // The thickness and join are set after the base call, so they replace whatever the
            // base set.
            levelLine.StrokeThickness = 1;

            levelLine.StrokeLineJoin = PenLineJoin.Round;
            // The arrow uses the line's brush for both outline and fill, so it appears as one
            // solid colour with the line.
            arrowPolygon.Stroke = levelLine.Stroke;
            arrowPolygon.Fill = levelLine.Stroke;

            // A Z-index of 100 keeps the arrow drawn above shapes with a lower Z-index on the
            // canvas.
            arrowPolygon.SetValue(Canvas.ZIndexProperty, 100);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void SetTextBlockProperties(string description, SolidColorBrush newColor)
        {
            base.SetTextBlockProperties(description, newColor);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PositionArrow()
        {
            Point p1, p2, p3;
            // Points are cleared first, so repeated calls keep exactly three points.
            arrowPolygon.Points.Clear();

            double angle = Math.Atan2(100, 0);
            double A = Math.Sin(angle);
            double B = Math.Cos(angle);
            p1 = new Point(levelLine.X2 - 20 - (6 * B + 6 * A), levelLine.Y1 + (6 * B - 6 * A));
            p2 = new Point(levelLine.X2 - 20, levelLine.Y1);
            p3 = new Point(levelLine.X2 - 20 - (6 * B - 6 * A), levelLine.Y1 - (6 * A + 6 * B));

            arrowPolygon.Points.Add(p1);
            arrowPolygon.Points.Add(p2);
            arrowPolygon.Points.Add(p3);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override List<FrameworkElement> GetShapes()
        {
            List<FrameworkElement> elementsToDraw = base.GetShapes();
            // RemoveAt(0) changes the list the base returned, so the first shape is dropped only
            // from this result.
            if (!left)
            {
                elementsToDraw.RemoveAt(0);
            }

            // The arrow is positioned here because the base shapes are built from the line's
            // current coordinates.
            PositionArrow();

            elementsToDraw.Add(arrowPolygon);

            return elementsToDraw;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Resize(double chartPixelWidth, double Y)
        {
            // The right end is kept 35 pixels in from the chart width. For example, a width of 500
            // gives X2 = 465, and the arrow tip is then at 445.
            this.SetPosition(this.X1, Y, chartPixelWidth - 35, Y);
            PositionArrow();
        }
    }
}
