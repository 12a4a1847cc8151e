using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GeoCommonUtils.TwoStepValidation
{
    /// <summary>
    /// Triggers a new validation on the text property of a combobox,
    /// whenever its source is updated (e.g. by selecting an item).
    /// </summary>
    public class ComboBoxTextValidator : Decorator
    {
        /// <summary>
        /// Called when one or more visual children are added or removed from the
        /// decorator.
        /// </summary>
        /// <param name="visualAdded">Child that was added.</param>
        /// <param name="visualRemoved">Child that was removed.</param>
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            // Either cast yields null when the child is not a ComboBox, so any other child is
            // ignored and attaches no handlers.
            ComboBox newChild = visualAdded as ComboBox;
            ComboBox oldChild = visualRemoved as ComboBox;

            base.OnVisualChildrenChanged(visualAdded, visualRemoved);

            // handle the change if the added/removed object is the boundary Visual
            if (oldChild != null)
            {
                // The descriptor is looked up for the child's runtime type, matching the lookup
                // used when the handlers were attached, so the same notifier is removed.
                DependencyPropertyDescriptor previousBindingNotifier =
                    DependencyPropertyDescriptor.FromProperty(ComboBox.TextProperty, oldChild.GetType());
                // remove event handlers from the boundary Visual
                previousBindingNotifier.RemoveValueChanged(oldChild, OnVisualChildSelectedItemChanged);
                oldChild.LostFocus -= this.OnVisualChildLostFocus;
                oldChild.IsVisibleChanged -= this.OnVisualChildIsVisibleChanged;
            }

            if (newChild != null)
            {
                DependencyPropertyDescriptor bindingNotifier =
                    DependencyPropertyDescriptor.FromProperty(ComboBox.TextProperty, newChild.GetType());
                // Despite the handler name, this fires on every change of Text, whether typed or
                // caused by picking an item.
                bindingNotifier.AddValueChanged(newChild, OnVisualChildSelectedItemChanged);

                newChild.LostFocus += this.OnVisualChildLostFocus;

                ((ComboBox)newChild).IsVisibleChanged += this.OnVisualChildIsVisibleChanged;
            }
        }

        private void OnVisualChildIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Refreshing the text from the source when visibility changes drops any edit left in
            // the box while it was hidden.
            BindingExpression bindingExpression = ((ComboBox)sender).GetBindingExpression(ComboBox.TextProperty);
            if (bindingExpression != null)
            {
                bindingExpression.UpdateTarget();
            }
        }

        /// <summary>
        /// Pushing the text to the source and then reading it back makes the box show the value the
        /// source now holds.
        /// </summary>
        private void OnVisualChildLostFocus(object e, RoutedEventArgs a)
        {
            BindingExpression exp;
            if ((exp = ((ComboBox)e).GetBindingExpression(ComboBox.TextProperty)) != null)
            {
                exp.UpdateSource();
                exp.UpdateTarget();
            }
        }

        /// <summary>
        /// Handles the selected item changed event.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnVisualChildSelectedItemChanged(object sender, EventArgs e)
        {
            BindingExpression bindingExpression = ((ComboBox)sender).GetBindingExpression(ComboBox.TextProperty);
            if (bindingExpression != null)
            {
                // The source is only written when the current text fails validation, so a
                // validation error can show on the binding.
                if (!bindingExpression.ValidateWithoutUpdate())
                {
                    bindingExpression.UpdateSource();
                }
            }
        }
    }
}
