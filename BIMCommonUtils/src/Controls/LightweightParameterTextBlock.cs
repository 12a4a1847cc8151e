/*
 * Shows a short marked-up string as a horizontal row of styled TextBlocks. Setting TextToParse
 * triggers OnTextToParseChanged, which passes any non-null string to ParseText. ParseText rebuilds
 * the children by splitting the string on '@' and handing each piece to AddTextBlock, with the
 * kind taken from the piece's first letter. AddTextBlock applies one of three Styles that the
 * constructor builds once and that share a single frozen black brush.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BIMCommonUtils.Controls
{
    public class LightweightParameterTextBlock : StackPanel
    {
        /// <summary>
        /// Chooses which prebuilt style AddTextBlock applies. ParseText maps the markers 'T', 'N'
        /// and 'B' onto these values.
        /// </summary>
        private enum TextKind
        {
            Title = 0,
            Normal = 1,
            Bottom = 2
        }

        /// <summary>
        /// Frozen in the constructor, so this one instance is shared by all three styles and every
        /// TextBlock they style, and it can no longer be modified.
        /// </summary>
        private SolidColorBrush textBrush;
        private Style normalStyle;
        private Style titleStyle;
        private Style bottomStyle;

        /// <summary>
        /// Changing this value is what rebuilds the panel's content, through OnTextToParseChanged.
        /// </summary>
        public static readonly DependencyProperty TextToParseProperty = DependencyProperty.Register(
            "TextToParse", typeof(string), typeof(LightweightParameterTextBlock), new PropertyMetadata(OnTextToParseChanged));

        public static readonly DependencyProperty InsideTextProperty = DependencyProperty.Register(
            "InsideText", typeof(string), typeof(LightweightParameterTextBlock), new PropertyMetadata());

        public string TextToParse
        {
            get { return (string)GetValue(TextToParseProperty); }
            set { SetValue(TextToParseProperty, value); }
        }

        public string InsideText
        {
            get { return (string)GetValue(InsideTextProperty); }
            set { SetValue(InsideTextProperty, value); }
        }

        public LightweightParameterTextBlock()
        {
            this.textBrush = new SolidColorBrush(Colors.Black);
            this.textBrush.Freeze();
            // Pieces are laid out side by side rather than stacked.
            this.Orientation = Orientation.Horizontal;

            // Normal pieces are size 11 and wrap. Title and bottom pieces are size 9 and differ
            // only in margin: 7 below a title, 6 above a bottom piece.
            this.normalStyle = new Style();
            this.normalStyle.TargetType = typeof(TextBlock);
            this.normalStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.0));
            this.normalStyle.Setters.Add(new Setter(TextBlock.ForegroundProperty, this.textBrush));
            this.normalStyle.Setters.Add(new Setter(TextBlock.TextWrappingProperty, TextWrapping.Wrap));

            this.titleStyle = new Style();
            this.titleStyle.TargetType = typeof(TextBlock);
            this.titleStyle.Setters.Add(new Setter(TextBlock.ForegroundProperty, this.textBrush));
            this.titleStyle.Setters.Add(new Setter(FrameworkElement.MarginProperty, new Thickness(0, 0, 0, 7)));
            this.titleStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 9.0));

            this.bottomStyle = new Style();
            this.bottomStyle.TargetType = typeof(TextBlock);
            this.bottomStyle.Setters.Add(new Setter(TextBlock.ForegroundProperty, this.textBrush));
            this.bottomStyle.Setters.Add(new Setter(FrameworkElement.MarginProperty, new Thickness(0, 6, 0, 0)));
            this.bottomStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 9.0));
        }

        /// <summary>
        /// Appends one TextBlock after the existing children, so children appear in call order. A
        /// kind outside the three cases adds nothing.
        /// </summary>
        private void AddTextBlock(string text, TextKind kind)
        {
            TextBlock usingText;

            switch (kind)
            {
                case TextKind.Normal:
                    usingText = new TextBlock();
                    usingText.Style = this.normalStyle;
                    break;
                case TextKind.Bottom:
                    usingText = new TextBlock();
                    usingText.Style = this.bottomStyle;
                    break;
                case TextKind.Title:
                    usingText = new TextBlock();
                    usingText.Style = this.titleStyle;
                    break;
                default:
                    return;
            }

            usingText.Text = text;
            this.Children.Add(usingText);
        }

        /// <summary>
        /// Example: "TWidth@N1200@Bmm" gives a title "Width", a normal "1200" and a bottom "mm", in
        /// that order. Empty pieces from a leading '@' or "@@" are skipped, and a piece with any
        /// other first letter is dropped. A bare "N" still adds an empty TextBlock.
        /// </summary>
        private void ParseText(string text)
        {
            // Clearing first makes each new value replace the previous content instead of adding
            // to it.
            this.Children.Clear();

            // '@' has no escape, so it can never appear inside the displayed text.
            string[] paramsList = text.Split('@');

            foreach (string param in paramsList)
            {
                if (param.Length > 0)
                {
                    if (param[0] == 'N')
                    {
                        this.AddTextBlock(param.Substring(1), TextKind.Normal);
                    }
                    else
                    {
                        if (param[0] == 'T')
                        {
                            this.AddTextBlock(param.Substring(1), TextKind.Title);
                        }
                        else
                        {
                            if (param[0] == 'B')
                            {
                                this.AddTextBlock(param.Substring(1), TextKind.Bottom);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Static callback registered on TextToParseProperty.
        /// </summary>
        private static void OnTextToParseChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var text = args.NewValue as string;

            // A null value leaves the current children in place. An empty string, by contrast,
            // reaches ParseText and clears them.
            if (text == null)
            {
                return;
            }

            (sender as LightweightParameterTextBlock).ParseText(text);
        }
    }
}
