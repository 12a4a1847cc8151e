/*
 * Builds the read-only display element for a DataGrid text column. GenerateElement creates a
 * TextBlock, copies the column's alignment onto it, styles it through ApplyStyle and PickStyle,
 * and binds its Text to the column's Binding through ApplyBinding.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
namespace BIMCommonUtils.Controls
{
    public class BIMTextBoxColumn : ExtendedTextBoxColumn
    {
        private void ApplyStyle(bool isEditing, bool defaultToElementStyle, FrameworkElement element)
        {
            Style style = PickStyle(isEditing, defaultToElementStyle);
            // A null style leaves the element's current or default style in place instead of
            // overwriting it with null.
            if (style != null)
            {
                element.Style = style;
            }
        }

        /// <summary>
        /// Chooses EditingElementStyle when editing, else ElementStyle; only when editing with
        /// defaultToElementStyle set and no editing style does it fall back to ElementStyle, so
        /// null can still be returned.
        /// </summary>
        private Style PickStyle(bool isEditing, bool defaultToElementStyle)
        {
            Style style = isEditing ? EditingElementStyle : ElementStyle;
            if (isEditing && defaultToElementStyle && style == null)
            {
                style = ElementStyle;
            }
            return style;
        }

        private void ApplyBinding(DependencyObject target, DependencyProperty property)
        {
            BindingBase binding = Binding;
            if (binding != null)
            {
                BindingOperations.SetBinding(target, property, binding);
            }
            else
            {
                // With no column Binding, any existing binding on the property is removed rather
                // than left in place.
                BindingOperations.ClearBinding(target, property);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override System.Windows.FrameworkElement GenerateElement(System.Windows.Controls.DataGridCell cell, object dataItem)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment;
            textBlock.VerticalAlignment = VerticalAlignment;
            // Passing false for both flags means only ElementStyle is considered.
            ApplyStyle(false, false, textBlock);
            ApplyBinding(textBlock, TextBlock.TextProperty);
            return textBlock;
        }
    }
}
