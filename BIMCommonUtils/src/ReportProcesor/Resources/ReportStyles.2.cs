/*
 * Builds four WPF styles for flow-document report content. Each one is created on the first read
 * of its static property, then kept in a private static field so every later read returns the same
 * instance. Two styles set text properties for paragraphs, each using the font family named by
 * Resource1.Font. The other two set borders, padding and font size for table cells. None sets a
 * TargetType, so each setter works only through the dependency property it names.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace BIMCommonUtils.ReportProcesor.Resources
{
    /// <summary>
    /// Provides WPF styles for the report UI.
    /// </summary>
    public class ReportStyles
    {
        /// <summary>
        /// Cache for SinglePar; it stays null until that getter first runs, and is never cleared
        /// afterwards.
        /// </summary>
        private static Style _paragraphStyle;
        /// <summary>
        /// Backs ParStyle; despite the name, the style built there adds no text decoration setter.
        /// </summary>
        private static Style _paragraphStyleWithUnderline;
        private static Style _zoneCellStyle;
        private static Style _cellStyle;

        public static Style SinglePar
        {
            get
            {
                // Building only once matters because WPF seals a Style once it is in use, and
                // adding setters to a sealed style throws.
                if (_paragraphStyle == null)
                {
                    _paragraphStyle = new Style();

                    // This is the only setter here, so size, weight and alignment come from the
                    // surrounding content or defaults.
                    var fontSetter = new Setter(
                        TextElement.FontFamilyProperty,
                        new FontFamily(Resource1.Font));
                    _paragraphStyle.Setters.Add(fontSetter);
                }

                return _paragraphStyle;
            }
        }

        public static Style ParStyle
        {
            get
            {
                if (_paragraphStyleWithUnderline == null)
                {
                    _paragraphStyleWithUnderline = new Style();

                    // Sets an explicit normal weight, so a bold weight inherited from an enclosing
                    // element does not carry into the paragraph.
                    var fontWeightSetter = new Setter(
                        TextElement.FontWeightProperty,
                        FontWeights.Normal);
                    _paragraphStyleWithUnderline.Setters.Add(
                        fontWeightSetter);

                    var fontSetter = new Setter(
                        TextElement.FontFamilyProperty,
                        new FontFamily(Resource1.Font));
                    _paragraphStyleWithUnderline.Setters.Add(fontSetter);

                    var fontSizeSetter = new Setter(
                        TextElement.FontSizeProperty,
                        Double.Parse("11"));
                    _paragraphStyleWithUnderline.Setters.Add(fontSizeSetter);

                    //TextAlignment
                    var textAlignmentSetter = new Setter(
                        Block.TextAlignmentProperty,
                        System.Windows.TextAlignment.Center);
                    _paragraphStyleWithUnderline.Setters.Add(
                        textAlignmentSetter);

                    // A single value applies 4 units to all four sides.
                    var paddingSetter = new Setter(
                        Block.PaddingProperty,
                        new Thickness(4));
                    _paragraphStyleWithUnderline.Setters.Add(paddingSetter);
                }

                return _paragraphStyleWithUnderline;
            }
        }

        public static Style ZoneCellStyle
        {
            get
            {
                if (_zoneCellStyle == null)
                {
                    _zoneCellStyle = new Style();

                    // Half-unit lines on every side; the brush set next gives them their colour.
                    var borderThicknessSetter = new Setter(
                        TableCell.BorderThicknessProperty,
                        new Thickness(0.5));
                    _zoneCellStyle.Setters.Add(
                        borderThicknessSetter);

                    var borderBrushSetter = new Setter(
                        TableCell.BorderBrushProperty,
                        Brushes.Black);
                    _zoneCellStyle.Setters.Add(
                        borderBrushSetter);

                    var paddingSetter = new Setter(
                        TableCell.PaddingProperty,
                        new Thickness(3));
                    _zoneCellStyle.Setters.Add(
                        paddingSetter);

                    // Set on the cell, and the blocks inside it inherit it, so their text is
                    // centred unless they set their own alignment.
                    var textAlignmentSetter = new Setter(
                        TableCell.TextAlignmentProperty,
                        System.Windows.TextAlignment.Center);
                    _zoneCellStyle.Setters.Add(
                        textAlignmentSetter);

                    var fontSizeSetter = new Setter(
                        TextElement.FontSizeProperty,
                        Double.Parse("8"));

                    _zoneCellStyle.Setters.Add(
                        fontSizeSetter);

                    // TableCell derives from TextElement, so this fills the whole cell area behind
                    // its content.
                    var backgroundSetter = new Setter(
                        TextElement.BackgroundProperty,
                        Brushes.BlanchedAlmond);
                    _zoneCellStyle.Setters.Add(
                        backgroundSetter);
                }

                return _zoneCellStyle;
            }
        }

        /// <summary>
        /// Like ZoneCellStyle but with a 0.4 border, padding of 5 and size 10, and without
        /// alignment or background setters.
        /// </summary>
        public static Style CellStyle
        {
            get
            {
                if (_cellStyle == null)
                {
                    _cellStyle = new Style();

                    var borderThicknessSetter = new Setter(
                        TableCell.BorderThicknessProperty,
                        new Thickness(0.4));
                    _cellStyle.Setters.Add(
                        borderThicknessSetter);

                    var borderBrushSetter = new Setter(
                        TableCell.BorderBrushProperty,
                        Brushes.Black);
                    _cellStyle.Setters.Add(
                        borderBrushSetter);

                    var paddingSetter = new Setter(
                        TableCell.PaddingProperty,
                        new Thickness(5));
                    _cellStyle.Setters.Add(
                        paddingSetter);

                    // Parses to 10 in any culture, two units larger than the zone cells.
                    var fontSizeSetter = new Setter(
                        TextElement.FontSizeProperty,
                        Double.Parse("10"));

                    _cellStyle.Setters.Add(
                        fontSizeSetter);
                }

                return _cellStyle;
            }
        }
    }
}
