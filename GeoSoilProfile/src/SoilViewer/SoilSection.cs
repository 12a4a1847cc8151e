/*
 * Builds the WPF elements that draw one soil layer between two level lines on a canvas: a filled
 * rectangle plus an id label, a minor-description label and, when requested, a major-description
 * parameter block. The constructor sizes the rectangle from the lines' width and vertical gap,
 * fills the text blocks, and then positions everything through Canvas attached properties.
 * Positioning runs last because it reads the rectangle's height and width. The caller gets the
 * elements from GetSoilSectionShapes and must place them on a Canvas for the Top and Left values
 * to apply. Resize recomputes the size from the same stored LevelLine objects, so it picks up any
 * change to their coordinates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GeoSoilProfile.SoilViewer
{
    public class SoilSection
    {
        private Rectangle _sectionRectangle;
        private TextBlock _majorTextBlock;
        private TextBlock _minorTextBlock;
        private BIMCommonUtils.Controls.LightweightParameterTextBlock _majorParameterTextBlock;
        private TextBlock _idTextBlock;
        /// <summary>
        /// Set once in the constructor; it decides both whether the major text is filled and
        /// positioned and whether it is returned in the shape list.
        /// </summary>
        private bool _isMajorVisible;
        private Rect _arrangeRect;
        /// <summary>
        /// References to the caller's lines, kept so that Resize can re-read their current
        /// coordinates.
        /// </summary>
        private LevelLine _upperLine;
        private LevelLine _lowerLine;
        private double _textWidth;
        private double _textHeight;
        public SoilSection(LevelLine upperLine, LevelLine lowerLine, System.Windows.Media.Color newColor, System.Windows.Visibility isMajorVisible, string majorDescription, string minorDescription, string id, double offset, ViewerSettings vSettings)
        {
            _sectionRectangle = new System.Windows.Shapes.Rectangle();
            _majorTextBlock = new System.Windows.Controls.TextBlock();
            _minorTextBlock = new System.Windows.Controls.TextBlock();
            _majorParameterTextBlock = new BIMCommonUtils.Controls.LightweightParameterTextBlock();
            _idTextBlock = new System.Windows.Controls.TextBlock();
            _isMajorVisible = isMajorVisible == System.Windows.Visibility.Visible ? true : false;
            _arrangeRect = new System.Windows.Rect();
            _upperLine = upperLine;
            _lowerLine = lowerLine;
            // Example: upper YCoord 100, lower 160, thickness 2, width 200, offset 10 gives a
            // width of 180 and a height of 60 + 1 = 61, which SetupRectangle raises to 61.5.
            SetupRectangle(newColor, upperLine.Width - 2 * offset, Math.Abs(upperLine.YCoord - lowerLine.YCoord) + upperLine.LineThickness / 2, vSettings.strokeBrush);
            SetupTextBlocks(majorDescription, minorDescription, id);
            PositionElements(upperLine, lowerLine, offset);
        }

        private void SetupRectangle(System.Windows.Media.Color color, double width, double height, System.Windows.Media.Brush stroke)
        {
            _sectionRectangle.Fill = new System.Windows.Media.SolidColorBrush(color);
            _sectionRectangle.Stroke = stroke;
            _sectionRectangle.StrokeThickness = 1;
            _sectionRectangle.Width = width;
            // The extra 0.5 is added on top of the half line thickness already included by the
            // caller, so this height is also what Resize produces.
            _sectionRectangle.Height = height + 0.5;
            // Z-index 1 keeps the rectangle below the text elements, which all use 2.
            Panel.SetZIndex(_sectionRectangle, 1);
        }

        private void MeasureText(System.Windows.Controls.TextBlock textBlock)
        {
            System.Windows.Media.FormattedText formattedText = new System.Windows.Media.FormattedText(textBlock.Text, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new System.Windows.Media.Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch), textBlock.FontSize, textBlock.Foreground);
            _textWidth = formattedText.Width;
            _textHeight = formattedText.Height;
        }

        private void SetupTextBlocks(string majorDescription, string minorDescription, string id)
        {
            // When the major text is hidden, both major blocks keep their default empty content.
            if (_isMajorVisible)
            {
                _majorTextBlock.Text = majorDescription;
                _majorTextBlock.FontSize = 11;
                _majorParameterTextBlock.TextToParse = majorDescription;
                Panel.SetZIndex(_majorParameterTextBlock, 2);
            }
            _minorTextBlock.Text = minorDescription;
            _minorTextBlock.FontSize = 10;
            _minorTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            Panel.SetZIndex(_minorTextBlock, 2);
            _idTextBlock.Text = id;
            _idTextBlock.FontSize = 10;
            _idTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            Panel.SetZIndex(_idTextBlock, 2);
            // Each block is arranged with an empty Rect, which is a zero-size rectangle at the
            // origin.
            _majorTextBlock.Arrange(_arrangeRect);
            _idTextBlock.Arrange(_arrangeRect);
            _minorTextBlock.Arrange(_arrangeRect);
        }

        /// <summary>
        /// Moves only the minor label horizontally and leaves its vertical position unchanged.
        /// </summary>
        public void SetText(double x)
        {
            _minorTextBlock.SetValue(System.Windows.Controls.Canvas.LeftProperty, x);
        }

        /// <summary>
        /// The rectangle top sits half a line thickness above the upper line, so the fill starts at
        /// the line's upper edge; in the example that is 100 - 1 = 99.
        /// </summary>
        private void PositionElements(LevelLine upperLine, LevelLine lowerLine, double offset)
        {
            _sectionRectangle.SetValue(System.Windows.Controls.Canvas.TopProperty, upperLine.YCoord - upperLine.LineThickness / 2);
            _sectionRectangle.SetValue(System.Windows.Controls.Canvas.LeftProperty, upperLine.X1 + offset);
            if (_isMajorVisible)
            {
                _majorParameterTextBlock.SetValue(System.Windows.Controls.Canvas.TopProperty, upperLine.YCoord + _sectionRectangle.Height / 2 - _majorTextBlock.ActualHeight / 2 - 2);
                // Centres the major block on the rectangle using _majorTextBlock's actual size,
                // then shifts it a further 37 units to the right.
                _majorParameterTextBlock.SetValue(System.Windows.Controls.Canvas.LeftProperty, upperLine.X1 + offset + (_sectionRectangle.Width - _majorTextBlock.ActualWidth) / 2 + 37);
            }
            // Tall layers put the id near the top and the minor text one offset above the lower
            // line; in the example 61.5 > 20, so the id goes to about 103.3 and the minor text to
            // 150.
            if (_sectionRectangle.Height > 2 * offset)
            {
                _idTextBlock.SetValue(System.Windows.Controls.Canvas.TopProperty, upperLine.YCoord + offset / 3);
                _idTextBlock.SetValue(System.Windows.Controls.Canvas.LeftProperty, upperLine.X1 + offset * 1.5);
                _minorTextBlock.SetValue(System.Windows.Controls.Canvas.TopProperty, lowerLine.YCoord - offset);
                _minorTextBlock.SetValue(System.Windows.Controls.Canvas.LeftProperty, upperLine.X1 + offset * 1.5);
            }
            else
            {
                // Thin layers put both labels on the rectangle's vertical centre, side by side,
                // with the minor text starting further right than the id.
                _idTextBlock.SetValue(System.Windows.Controls.Canvas.TopProperty, upperLine.YCoord + _sectionRectangle.Height / 2 - _idTextBlock.ActualHeight / 2);
                _idTextBlock.SetValue(System.Windows.Controls.Canvas.LeftProperty, upperLine.X1 + offset * 1.1);
                _minorTextBlock.SetValue(System.Windows.Controls.Canvas.TopProperty, upperLine.YCoord + _sectionRectangle.Height / 2 - _minorTextBlock.ActualHeight / 2);
                _minorTextBlock.SetValue(System.Windows.Controls.Canvas.LeftProperty, upperLine.X1 + offset * 1.7);
            }
        }

        /// <summary>
        /// The list order follows the order the elements are added: rectangle, optional major
        /// block, id, then minor text.
        /// </summary>
        private System.Collections.Generic.List<System.Windows.FrameworkElement> CreateShapeList()
        {
            System.Collections.Generic.List<System.Windows.FrameworkElement> shapes = new System.Collections.Generic.List<System.Windows.FrameworkElement>();
            shapes.Add(_sectionRectangle);
            if (_isMajorVisible)
            {
                shapes.Add(_majorParameterTextBlock);
            }
            shapes.Add(_idTextBlock);
            shapes.Add(_minorTextBlock);
            return shapes;
        }

        /// <summary>
        /// Each call builds a new list holding the same element instances, so adding it to a canvas
        /// twice would add elements that already have a parent.
        /// </summary>
        public System.Collections.Generic.List<System.Windows.FrameworkElement> GetSoilSectionShapes()
        {
            return CreateShapeList();
        }

        public void Resize(double horizontalOffset)
        {
            // Uses the same height formula as the constructor and SetupRectangle combined,
            // including the 0.5 and half the line thickness.
            _sectionRectangle.Height = Math.Abs(_upperLine.YCoord - _lowerLine.YCoord) + 0.5 + _upperLine.LineThickness / 2;
            _sectionRectangle.Width = Math.Abs(_upperLine.Width - 2 * horizontalOffset);
            // The constructor set Left to X1 + offset, so Left - X1 recovers that offset, provided
            // the upper line's X1 has not changed since.
            PositionElements(_upperLine, _lowerLine, (double)_sectionRectangle.GetValue(System.Windows.Controls.Canvas.LeftProperty) - _upperLine.X1);
        }
    }
}
