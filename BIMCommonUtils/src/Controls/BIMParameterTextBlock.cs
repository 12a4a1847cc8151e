/*
 * A WPF user control that shows a parameter label built from a marked-up string of normal,
 * subscript and superscript pieces. The constructor loads the control's XAML and a separate
 * resource dictionary, and keeps three styles from it in fields. Setting TextToParse runs a static
 * callback that rebuilds HOST's inlines, giving each piece a style read from those fields at that
 * moment. The style properties replace the fields and also restyle the named elements N1, B1 and
 * T1 when they exist. SetStyles must be called to apply the dictionary styles to those elements.
 */
namespace BIMCommonUtils.Controls
{
    using System;
    using static ObfuscatorRuntime.BIMCommonUtilsHooks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Documents;

    public partial class BIMParameterTextBlock : UserControl
    {
        public static readonly DependencyProperty MainTextProperty = DependencyProperty.Register(
            nameof(MainText), typeof(string), typeof(BIMParameterTextBlock), new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty MainText2Property = DependencyProperty.Register(
            nameof(MainText2), typeof(string), typeof(BIMParameterTextBlock), new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty TopTextProperty = DependencyProperty.Register(
            nameof(TopText), typeof(string), typeof(BIMParameterTextBlock), new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty BottomTextProperty = DependencyProperty.Register(
            nameof(BottomText), typeof(string), typeof(BIMParameterTextBlock), new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty ClearHeadFormatingProperty;

        public static readonly DependencyProperty TextToParseProperty = DependencyProperty.Register(
            nameof(TextToParse), typeof(string), typeof(BIMParameterTextBlock),
            new FrameworkPropertyMetadata("", OnTextToParseChanged));

        private ResourceDictionary _resources;
        private Style _tStyle;
        private Style _bStyle;
        private Style _nStyle;

        public BIMParameterTextBlock()
        {
            cz(this);
            // Setting _contentLoaded first makes the generated InitializeComponent skip its own
            // load, so the XAML is loaded once, through the versioned URI built below.
            _contentLoaded = true;
            var assemblyName = GetType().Assembly.GetName();
            // Strips the assembly name from the type's full name and turns dots into slashes, e.g.
            // "BIMCommonUtils.Controls.BIMParameterTextBlock" becomes
            // "/Controls/BIMParameterTextBlock", the path of the XAML inside the assembly.
            var path = GetType().FullName.Replace(assemblyName.Name, null).Replace('.', '/');
            Application.LoadComponent(this, new Uri(
                string.Format("/{0};v{1};component{2}.xaml", assemblyName.Name, assemblyName.Version, path),
                UriKind.Relative));
            InitializeComponent();
            _resources = new ResourceDictionary();
            _resources.Source = new Uri(
                string.Format(@"/BIMCommonUtils;component/Resources/BIMParameterTextBlock.xaml",
                    assemblyName.Name, assemblyName.Version),
                UriKind.RelativeOrAbsolute);

            Margin = new Thickness(0, 0, 0, 5);
            // Pointing these elements' DataContext at the control lets any bindings on them read
            // its properties such as MainText.
            N1.DataContext = this;
            B1.DataContext = this;
            T1.DataContext = this;

            // A missing key or a non-Style value leaves the field null. The styles are only stored
            // here and reach N1, B1 and T1 through SetStyles.
            try
            {
                _bStyle =
                    _resources["BStyle"] as Style;
                _tStyle =
                    _resources["TStyle"] as Style;
                _nStyle =
                    _resources["NStyle"] as Style;
            }
            catch (Exception ex)
            {
            }
        }

        public string MainText
        {
            get { return (string)GetValue(MainTextProperty); }
            set { SetValue(MainTextProperty, value); }
        }

        public string MainText2
        {
            get { return (string)GetValue(MainText2Property); }
            set { SetValue(MainText2Property, value); }
        }

        public string TopText
        {
            get { return (string)GetValue(TopTextProperty); }
            set { SetValue(TopTextProperty, value); }
        }

        public string BottomText
        {
            get { return (string)GetValue(BottomTextProperty); }
            set { SetValue(BottomTextProperty, value); }
        }

        /// <summary>
        /// Parsed superscript pieces read this style when created, so a new value affects only
        /// later parses and leaves existing pieces unchanged.
        /// </summary>
        public Style TStyle
        {
            get { return _tStyle; }
            set
            {
                _tStyle = value;
                if (T1 == null)
                    return;
                T1.Style = value;
            }
        }

        public Style BStyle
        {
            get { return _bStyle; }
            set
            {
                _bStyle = value;
                if (B1 == null)
                    return;
                B1.Style = value;
            }
        }

        public Style NStyle
        {
            get { return _nStyle; }
            set
            {
                _nStyle = value;
                if (N1 == null)
                    return;
                N1.Style = value;
            }
        }

        /// <summary>
        /// Affects N1 only, not the normal pieces created by parsing.
        /// </summary>
        public FontFamily MainTextFont
        {
            set { N1.FontFamily = value; }
        }

        public Style HostStyle
        {
            set { HOST.Style = value; }
        }

        public void SetStyles()
        {
            N1.Style = _nStyle;
            B1.Style = _bStyle;
            T1.Style = _tStyle;
        }

        /// <summary>
        /// True removes HOST's style; false does nothing and does not restore an earlier style.
        /// </summary>
        public bool ClearHeadFormating
        {
            set
            {
                if (!value)
                    return;
                HOST.Style = null;
            }
        }

        public string TextToParse
        {
            get { return (string)GetValue(TextToParseProperty); }
            set { SetValue(TextToParseProperty, value); }
        }

        /// <summary>
        /// Runs whenever TextToParse changes, including through a binding, and rebuilds all of
        /// HOST's content each time.
        /// </summary>
        private static void OnTextToParseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var block = d as BIMParameterTextBlock;
            // A null value is parsed as empty text.
            ParseText((e.NewValue ?? "").ToString(), block);
        }

        /// <summary>
        /// Each piece is a separate TextBlock inside an InlineUIContainer, so it carries its own
        /// style within HOST's inline flow.
        /// </summary>
        private static Inline CreateNormalInline(string text, BIMParameterTextBlock block)
        {
            var textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.Style = block.NStyle;
            return new InlineUIContainer(textBlock);
        }

        private static Inline CreateBottomInline(string text, BIMParameterTextBlock block)
        {
            var textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.Style = block.BStyle;
            var container = new InlineUIContainer(textBlock);
            // Subscript lowers the whole embedded TextBlock relative to the surrounding line.
            container.BaselineAlignment = BaselineAlignment.Subscript;
            return container;
        }

        private static Inline CreateTopInline(string text, BIMParameterTextBlock block)
        {
            var textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.Style = block.TStyle;
            var container = new InlineUIContainer(textBlock);
            // Superscript raises the embedded TextBlock above the baseline.
            container.BaselineAlignment = BaselineAlignment.Superscript;
            return container;
        }

        private static void ParseText(string text, BIMParameterTextBlock block)
        {
            // Each part starts with a one-letter marker, e.g. "Nh@B2@T3" gives "h" normal, "2"
            // subscript and "3" superscript. The first part is parsed too, so text without a
            // leading marker is dropped.
            string[] parts = text.Split(new[] { '@' });
            // Clearing first makes each parse replace the earlier pieces instead of appending to
            // them.
            block.HOST.Inlines.Clear();

            foreach (string part in parts)
            {
                Inline inline = null;
                // Empty parts, such as the one before a leading '@' or between "@@", add nothing.
                if (part.Length > 0)
                {
                    // The marker is case-sensitive; a part starting with any other character is
                    // dropped together with its text. A bare "B" yields an empty subscript piece.
                    char kind = part[0];
                    if (kind == 'B')
                        inline = CreateBottomInline(part.Substring(1), block);
                    else if (kind == 'N')
                        inline = CreateNormalInline(part.Substring(1), block);
                    else if (kind == 'T')
                        inline = CreateTopInline(part.Substring(1), block);
                }

                if (inline != null)
                    block.HOST.Inlines.Add(inline);
            }
        }
    }
}
