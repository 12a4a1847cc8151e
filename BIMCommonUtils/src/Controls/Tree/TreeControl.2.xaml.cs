/*
 * Exposes the tree control's item template and three node brushes as dependency properties, so
 * XAML can set, style or bind them. Each CLR property is a thin wrapper that reads and writes
 * through GetValue and SetValue on its registered identifier. The brush defaults are built from
 * system colors when the type is initialized.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BIMCommonUtils.Controls.Tree
{
    public partial class TreeControl : UserControl
    {
        #region Viz Mgmt

        /// <summary>
        ///     Identifies the <see cref="ItemTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(BIMCommonUtils.Controls.Tree.TreeControl), 
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Template for the tree's items; it defaults to null until a caller or style sets it.
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }




        //---------------------------------------------------------------

        public static readonly DependencyProperty NodeSelectedForegroundTrueProperty =
            DependencyProperty.Register("NodeSelectedForegroundTrue", typeof(Brush), typeof(BIMCommonUtils.Controls.Tree.TreeControl),
            new FrameworkPropertyMetadata(new System.Windows.Media.SolidColorBrush(SystemColors.HighlightColor), null));

        /// <summary>
        /// Brush for the foreground of a selected node; by default a solid brush of the system
        /// highlight color, a single instance held in the metadata and shared by every control that
        /// keeps the default.
        /// </summary>
        public Brush NodeSelectedForegroundTrue
        {
            get { return (Brush)GetValue(NodeSelectedForegroundTrueProperty); }
            set { SetValue(NodeSelectedForegroundTrueProperty, value); }
        }

        //--------------------------------------------------------------

        public static readonly DependencyProperty NodeSelectedBackgroundTruePropery =
            DependencyProperty.Register("NodeSelectedBackgroundTrue", typeof(Brush), typeof(BIMCommonUtils.Controls.Tree.TreeControl),
            new FrameworkPropertyMetadata(new System.Windows.Media.SolidColorBrush(SystemColors.HighlightTextColor), null));

        /// <summary>
        /// Brush for the background of a selected node; by default a solid brush of the system
        /// highlight-text color, shared the same way.
        /// </summary>
        public Brush NodeSelectedBackgroundTrue
        {
            get { return (Brush)GetValue(NodeSelectedBackgroundTruePropery); }
            set { SetValue(NodeSelectedBackgroundTruePropery, value); }
        }

        //---------------------------------------------------------------

        public static readonly DependencyProperty NodeSelectedForegroundFalseProperty =
            DependencyProperty.Register("NodeSelectedForegroundFalse", typeof(Brush), typeof(BIMCommonUtils.Controls.Tree.TreeControl),
            new FrameworkPropertyMetadata(new System.Windows.Media.SolidColorBrush(
                System.Windows.SystemColors.WindowTextColor), null));

        /// <summary>
        /// Brush for the foreground of a node that is not selected; by default the system
        /// window-text color.
        /// </summary>
        public Brush NodeSelectedForegroundFalse
        {
            get { return (Brush)GetValue(NodeSelectedForegroundFalseProperty); }
            set { SetValue(NodeSelectedForegroundFalseProperty, value); }
        }
        #endregion
    }
}
