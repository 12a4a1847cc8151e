/*
 * Draws a two-headed arrow in WPF as a line with a filled triangle at each end. The constructor
 * sets the endpoints, applies the brush from the viewer settings and uses a thickness of 1. The
 * head triangles are rebuilt from the line's current endpoints each time the shapes are requested.
 * The public GetArrowShapes overloads, optionally after moving the line, return the same three
 * shapes in drawing order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Windows.Threading;

namespace GeoSoilProfile.SoilViewer
{
	public class Arrow
	{
		protected Line arrowBody;
		protected Polygon arrowFirstHead;
		protected Polygon arrowSecondHead;

		/// <summary>
		/// The head size is set to 2 in the constructor, and every head vertex offset in
		/// CalculateArrow scales linearly with it.
		/// </summary>
		protected double arrowHeadMagicSizeField;
		// Это магическая константа, которая определяет
		// размер стрелок.


		protected Arrow (double X1, double Y1, double X2, double Y2, ViewerSettings vSettings)
		{
			arrowBody = new Line();
			arrowFirstHead = new Polygon();
			arrowSecondHead = new Polygon();

            arrowHeadMagicSizeField = 2;
            // SetPosition is virtual, so a derived override runs here before the derived
            // constructor's body has run.
            SetPosition(X1, Y1, X2, Y2);

            SetStroke(vSettings.arrowBrush);
            SetStrokeThickness(1);
		}

		protected virtual void SetPosition (double X1, double Y1, 
			double X2, double Y2)
		{
			arrowBody.X1 = X1;
			arrowBody.Y1 = Y1;
			arrowBody.X2 = X2;
			arrowBody.Y2 = Y2;
		}

		public void SetStrokeThickness (int newThickness)
		{
			arrowBody.StrokeThickness = newThickness;
			arrowFirstHead.StrokeThickness = newThickness;
			arrowSecondHead.StrokeThickness = newThickness;
		}

		public void SetStroke (SolidColorBrush newStroke)
		{
			arrowBody.Stroke = newStroke;
			arrowSecondHead.Stroke = newStroke;
			arrowFirstHead.Stroke = newStroke;
			// The heads are filled with the stroke brush as well, so they draw as solid triangles.
			arrowSecondHead.Fill = newStroke;
			arrowFirstHead.Fill = newStroke;
		}

		protected virtual void CalculateArrow ()
		{
			// The points are cleared because this runs on every GetShapes call, and without it
			// triangles would pile up.
			arrowFirstHead.Points.Clear();
			arrowSecondHead.Points.Clear();

			// This is the angle of the vector from end 2 toward end 1; coincident endpoints give
			// Atan2(0,0)=0.
			double bodyAngle = Math.Atan2(arrowBody.Y1 - arrowBody.Y2,
				arrowBody.X1 - arrowBody.X2);
			double sinBodyAngle = Math.Sin(bodyAngle), 
				cosBodyAngle = Math.Cos(bodyAngle);

			// Each head's base sits 2.5×size back along the body and ±size sideways. Example: with
			// size 2 and a line from (0,0) to (10,0), this head is (5,-2),(10,0),(5,2).
			Point firstHeadLeftPointPosition = new Point(
				arrowBody.X2 + 
					(arrowHeadMagicSizeField * 2.5 * cosBodyAngle - arrowHeadMagicSizeField * sinBodyAngle),
				arrowBody.Y2 + 
					(arrowHeadMagicSizeField * 2.5 * sinBodyAngle + arrowHeadMagicSizeField * cosBodyAngle));
			Point firstHeadTipPointPosition = new Point(
				arrowBody.X2,
				arrowBody.Y2);
			Point firstHeadRightPointPosition = new Point(
				arrowBody.X2 + 
					(arrowHeadMagicSizeField * 2.5 * cosBodyAngle + arrowHeadMagicSizeField * sinBodyAngle),
				arrowBody.Y2 - 
					(arrowHeadMagicSizeField * cosBodyAngle - arrowHeadMagicSizeField * 2.5 * sinBodyAngle));

			arrowFirstHead.Points.Add(firstHeadLeftPointPosition);
			arrowFirstHead.Points.Add(firstHeadTipPointPosition);
			arrowFirstHead.Points.Add(firstHeadRightPointPosition);

			// This mirrors the first head at end 1, reaching inward toward end 2; in the example
			// above it is (5,-2),(0,0),(5,2).
			Point secondHeadLeftPointPosition = new Point(
				arrowBody.X1 - 
					(arrowHeadMagicSizeField * 2.5 * cosBodyAngle + arrowHeadMagicSizeField * sinBodyAngle),
				arrowBody.Y1 + 
					(arrowHeadMagicSizeField * cosBodyAngle - arrowHeadMagicSizeField * 2.5 * sinBodyAngle));
			Point secondHeadTipPointPosition = new Point(
				arrowBody.X1,
				arrowBody.Y1);
			Point secondHeadRightPointPosition = new Point(
				arrowBody.X1 - 
					(arrowHeadMagicSizeField * 2.5 * cosBodyAngle - arrowHeadMagicSizeField * sinBodyAngle),
				arrowBody.Y1 - 
					(arrowHeadMagicSizeField * 2.5 * sinBodyAngle + arrowHeadMagicSizeField * cosBodyAngle));

			arrowSecondHead.Points.Add(secondHeadLeftPointPosition);
			arrowSecondHead.Points.Add(secondHeadTipPointPosition);
			arrowSecondHead.Points.Add(secondHeadRightPointPosition);
		}

		protected virtual List<FrameworkElement> GetShapes ()
		{
			// Head points are recomputed here so they follow the latest SetPosition.
			CalculateArrow();

			// Each call returns the same shape instances, so repositioning moves shapes that are
			// already displayed.
			List<FrameworkElement> result = new List<FrameworkElement>();
			result.Add(arrowFirstHead);
			result.Add(arrowBody);
			result.Add(arrowSecondHead);

			return result;
		}

		public List<FrameworkElement> GetArrowShapes ()
		{
			return GetShapes();
		}

		public List<FrameworkElement> GetArrowShapes (double X1, double Y1, 
			double X2, double Y2)
		{
			SetPosition(X1, Y1, X2, Y2);
			return GetShapes();
		}

	}
}
