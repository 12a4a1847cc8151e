/*
 * Renders a data grid column's non-editing cells as a TextBlock, aligned by the column's
 * HorizontalAlignment and VerticalAlignment values, styled with ElementStyle when one is set and
 * with its text bound through the column's Binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BIMCommonUtils.Controls
{
    public class BIMTextBoxColumn : ExtendedTextBoxColumn
    {
        private void ApplyStyle(bool isEditing, bool defaultToElementStyle, FrameworkElement element)
        {
            Style style = PickStyle(isEditing, defaultToElementStyle);
            // A null style leaves the element's own style in place rather than resetting it.
            if (style != null)
            {
                element.Style = style;
            }
        }

        private Style PickStyle(bool isEditing, bool defaultToElementStyle)
        {
            Style style = isEditing ? EditingElementStyle : ElementStyle;
            // With defaultToElementStyle set, an editing element that has no EditingElementStyle
            // borrows ElementStyle; otherwise null can come back.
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
                // Without a column binding, any binding already on the property is removed.
                BindingOperations.ClearBinding(target, property);
            }
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment;
            textBlock.VerticalAlignment = VerticalAlignment;
            ApplyStyle(false, false, textBlock);
            ApplyBinding(textBlock, TextBlock.TextProperty);
            return textBlock;
        }
    }
}
