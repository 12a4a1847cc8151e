/*
 * Draws a dashed horizontal level marker on a WPF Canvas chart, with a text label placed just left
 * of the line's start and centred on it vertically. Each position change moves the underlying Line
 * and then re-places the label, measuring the text with FormattedText. Callers add the elements
 * from GetLevelLineShapes to a canvas, and Resize re-spans the line for a new chart width.
 * Subclasses can override the stroke, the label setup and the element list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using System.Windows.Media.Media3D;

namespace GeoSoilProfile.SoilViewer
{
	public class LevelLine
	{
		/// <summary>
		/// When true, the label text is emptied, so this line carries no visible description.
		/// </summary>
		private bool isLastLayer;
		// The visual line on the chart
		protected Line levelLine;

		// the visual description of the level on the chart
		protected TextBlock descriptionTextBlock;

		/// <summary>
		/// Pixel gap between the label's right edge and the line's start.
		/// </summary>
		protected double leftOffset;

		protected double z;

		private double descriptionTextBlockWidth;
		private double descriptionTextBlockHeight;

		public double YCoord
		{
			get { return levelLine.Y1; }
			// Both endpoints get the same Y, so the line stays horizontal.
			set { levelLine.Y2 = value; levelLine.Y1 = value; }
		}

		public double X1
		{
			get { return levelLine.X1; }
			set { levelLine.X1 = value; }
		}

		public double X2
		{
			get { return levelLine.X2; }
			set { levelLine.X2 = value; }
		}

		public double Width
		{
			get { return Math.Abs(levelLine.X1 - levelLine.X2); }
			private set { }
		}

		public double LineThickness
		{
			get { return levelLine.StrokeThickness; }
			set { }
		}

		public string LevelDescription
		{
			get { return this.descriptionTextBlock.Text; }
			set { this.descriptionTextBlock.Text = value; }
		}

		public LevelLine(double X1, double X2, double Y, string description, ViewerSettings vSettings)
		{
			this.levelLine = new Line();
			this.descriptionTextBlock = new TextBlock();
			this.leftOffset = 3;

			SetPosition(X1, Y, X2, Y);

			SetStrokeThickness(1);
			SetStroke(vSettings.levelLineBrush);

			SetTextBlockProperties(description, vSettings.levelLineBrush);

			// Needed again because SetPosition measured the label before its text was assigned.
			SetTextBlockPosition();

		}
		/// <summary>
		/// The line spans from viewerOffset to ActualWidth minus half the offset, so width 600 and
		/// offset 40 give 40 to 580.
		/// </summary>
		public LevelLine(Canvas viewer, double viewerOffset, double Y, string description, ViewerSettings vSettings, bool isLastLayer = false)
		{
			this.levelLine = new Line();
			descriptionTextBlock = new TextBlock();
			this.leftOffset = 3;
			this.isLastLayer = isLastLayer;

			// The text is set before SetPosition, which measures the label to place it.
			SetTextBlockProperties(description, vSettings.levelLineBrush);

			SetPosition(viewerOffset, Y, viewer.ActualWidth - viewerOffset / 2, Y);

			SetStrokeThickness(1);
			SetStroke(vSettings.levelLineBrush);

		}

		public void SetStrokeThickness(double newThickness)
		{
			levelLine.StrokeThickness = newThickness;
		}

		private void SetTextBlockWidthHeight(TextBlock e)
		{
			// Measures the text with the block's own font and the current culture, caching its
			// size for positioning.
			FormattedText formattedText = new FormattedText(
																				 e.Text, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(e.FontFamily, e.FontStyle, e.FontWeight, e.FontStretch), e.FontSize, e.Foreground);
			descriptionTextBlockWidth = formattedText.Width;
			descriptionTextBlockHeight = formattedText.Height;
		}

		// Custom Methods
		protected virtual void SetStroke(SolidColorBrush newColor)
		{
			// A single-value dash array makes dashes and gaps each 1.5 times the stroke thickness.
			DoubleCollection dashes = new DoubleCollection();
			dashes.Add(1.5);

			this.levelLine.StrokeDashArray = dashes;

			this.levelLine.Stroke = newColor;
			this.levelLine.SetValue(Panel.ZIndexProperty, 100);
		}

		public void SetPosition(double X1, double Y1, double X2, double Y2)
		{
			this.X1 = X1;
			this.X2 = X2;
			YCoord = Y1;

			SetTextBlockPosition();

			levelLine.SnapsToDevicePixels = true;
		}

		protected virtual void SetTextBlockProperties(string description, SolidColorBrush newColor)
		{
			if (this.isLastLayer)
			{
				this.descriptionTextBlock.Text = "";
				this.descriptionTextBlock.FontSize = 11;
			}
			else
			{
				this.descriptionTextBlock.Text = description;
				this.descriptionTextBlock.FontSize = 10;
			}
			this.descriptionTextBlock.Foreground = newColor;
		}

		protected void SetTextBlockPosition()
		{
			SetTextBlockWidthHeight(descriptionTextBlock);
			// With X1 = 40, text width 20 and offset 3, Left is 17; Top centres the label on the
			// line, one pixel higher.
			descriptionTextBlock.SetValue(Canvas.LeftProperty, X1 - descriptionTextBlockWidth - leftOffset);
			descriptionTextBlock.SetValue(Canvas.TopProperty, YCoord - descriptionTextBlockHeight / 2 - 1);
		}

		protected virtual List<FrameworkElement> GetShapes()
		{
			return new List<FrameworkElement> { this.descriptionTextBlock, this.levelLine };
		}
		public List<FrameworkElement> GetLevelLineShapes()
		{
			return GetShapes();
		}

		public void Resize(double chartPixelWidth, double Y)
		{
			levelLine.X1 = X1;
			// Keeps the current X1, mirrors the constructor's right margin, and reuses the cached
			// label size without re-measuring.
			levelLine.X2 = chartPixelWidth - X1 / 2;
			YCoord = Y;
			descriptionTextBlock.SetValue(Canvas.LeftProperty, X1 - descriptionTextBlockWidth - leftOffset);
			descriptionTextBlock.SetValue(Canvas.TopProperty, YCoord - descriptionTextBlockHeight / 2 - 1);
		}
	}
}
