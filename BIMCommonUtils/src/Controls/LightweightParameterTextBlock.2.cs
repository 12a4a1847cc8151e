/*
 * Shows a delimited string as a horizontal row of styled text blocks. Assigning TextToParse raises
 * a static change callback, which clears the panel and splits the string on '@'. Each piece whose
 * first character is 'T', 'N' or 'B' becomes a TextBlock, without that marker character, using one
 * of three styles built once in the constructor. Empty pieces and pieces starting with any other
 * character produce nothing.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

namespace BIMCommonUtils.Controls
{
    public class LightweightParameterTextBlock : StackPanel
    {
        /// <summary>
        /// The change callback makes each new value rebuild the children; WPF does not raise it
        /// when the same value is set again.
        /// </summary>
        public static readonly DependencyProperty TextToParseProperty =
            DependencyProperty.Register("TextToParse", typeof(string), typeof(LightweightParameterTextBlock), new PropertyMetadata(new PropertyChangedCallback(TextToParsePropertyChangedCallback)));

        public string TextToParse
        {
            get
            {
                return (string)GetValue(TextToParseProperty);
            }
            set
            {
                SetValue(TextToParseProperty, value);
            }
        }

        public static readonly DependencyProperty InsideTextProperty =
            DependencyProperty.Register("InsideText", typeof(string), typeof(LightweightParameterTextBlock), new PropertyMetadata());

        public string InsideText
        {
            get
            {
                return (string)GetValue(InsideTextProperty);
            }
            set
            {
                SetValue(InsideTextProperty, value);
            }
        }

        /// <summary>
        /// Chooses the style of a segment: the parser maps 'T' to Total, 'N' to Parameter and 'B'
        /// to Directory.
        /// </summary>
        private enum ExceptionType
        {
            Total,
            Parameter,
            Directory
        }

        #region Private fields
        SolidColorBrush exceptionFontBrush;

        private Style _paramStyle;
        private Style _totalStyle;
        private Style _textStyle;

        #endregion

        public LightweightParameterTextBlock()
        {
            this.exceptionFontBrush = new SolidColorBrush(Colors.Black);
            // A frozen brush can no longer be modified, so it can be shared by every style and
            // text block created here.
            exceptionFontBrush.Freeze();

            // This one setter is added to all three styles, so every segment gets the same black
            // foreground.
            Setter foregroundSetter = new Setter(TextBlock.ForegroundProperty, this.exceptionFontBrush);

            // Init styles
            this._paramStyle = new Style();
            this._paramStyle.TargetType = typeof(TextBlock);
            this._paramStyle.Setters.Add(foregroundSetter);
            // Parameter segments are larger than the other two kinds (11 against 9 units) and are
            // the only ones that wrap.
            this._paramStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.0));
            this._paramStyle.Setters.Add(new Setter(TextBlock.TextWrappingProperty, TextWrapping.Wrap));

            this._textStyle = new Style();
            this._textStyle.TargetType = typeof(TextBlock);
            this._textStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 9.0));
            this._textStyle.Setters.Add(foregroundSetter);

            this._totalStyle = new Style();
            this._totalStyle.TargetType = typeof(TextBlock);
            this._totalStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 9.0));
            this._totalStyle.Setters.Add(foregroundSetter);

            // Directory segments get 6 units above and Total segments 7 below, so they sit at
            // different heights within the row.
            this._textStyle.Setters.Add(new Setter(TextBlock.MarginProperty, new Thickness(0, 6, 0, 0)));
            this._totalStyle.Setters.Add(new Setter(TextBlock.MarginProperty, new Thickness(0, 0, 0, 7)));

            // Horizontal stacking places the segments side by side in the order they appear in the
            // string.
            this.Orientation = Orientation.Horizontal;
        }

        /// <summary>
        /// Appends exactly one TextBlock per recognised type; the default branch returns without
        /// adding anything.
        /// </summary>
        private void SetColoredText(string text, ExceptionType e)
        {
            TextBlock tempTextBlock;

            switch (e)
            {
                case ExceptionType.Total:
                    tempTextBlock = new TextBlock();
                    tempTextBlock.Text = text;
                    tempTextBlock.Style = this._totalStyle;
                    break;
                case ExceptionType.Parameter:
                    tempTextBlock = new TextBlock();
                    tempTextBlock.Text = text;
                    tempTextBlock.Style = this._paramStyle;
                    break;
                case ExceptionType.Directory:
                    tempTextBlock = new TextBlock();
                    tempTextBlock.Text = text;
                    tempTextBlock.Style = this._textStyle;
                    break;
                default:
                    return;
            }

            // Set
            this.Children.Add(tempTextBlock);
        }

        private void ParseTextToParseAndFillTextControlContent(string text)
        {
            // Delete all children
            this.Children.Clear();

            string[] texts = text.Split('@');
            for (int i = 0; i < texts.Length; i++)
            {
                string _text = texts[i];

                // Leading, trailing or doubled '@' produce empty pieces, and reading _text[0] on
                // them would throw.
                if (_text.Length <= 0)
                {
                    continue;
                }

                switch (_text[0])
                {
                    case 'T':
                        // A piece that is only "T" gives an empty string here, which still adds an
                        // empty text block.
                        this.SetColoredText(_text.Substring(1), ExceptionType.Total);
                        break;
                    case 'N':
                        this.SetColoredText(_text.Substring(1), ExceptionType.Parameter);
                        break;
                    case 'B':
                        this.SetColoredText(_text.Substring(1), ExceptionType.Directory);
                        break;
                }
            }
        }

        #region Dependency Property Methods

        private static void TextToParsePropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Null and non-string values return here, so the children from the previous value stay
            // in place.
            if (!(e.NewValue is string))
            {
                return;
            }

            (sender as LightweightParameterTextBlock).ParseTextToParseAndFillTextControlContent((e.NewValue as string));
        }

        #endregion
    }
}
