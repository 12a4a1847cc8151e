/*
 * A DataGrid text column that applies its own horizontal and vertical alignment to display cells
 * and to the editing TextBox, where the horizontal value is first turned into a text alignment.
 * Each time a cell enters edit mode, it adds numeric and not-a-number validation rules, plus any
 * caller-supplied rules, to the cell's Text binding. It also hooks TextChanged so the binding is
 * revalidated on every keystroke without writing to the source. The rule list is created in the
 * constructor and reached through ValidationRules, so callers fill it before cells are edited.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using BIMCommonUtils.Validators;

namespace BIMCommonUtils.Controls
{
    public class ExtendedTextBoxColumn : DataGridTextColumn
    {
        /// <summary>
        /// Defaults to Stretch: display cells stretch to fill the cell, and the editing box renders
        /// the text justified.
        /// </summary>
        public static readonly DependencyProperty HorizontalAlignmentProperty =
            DependencyProperty.Register("HorizontalAlignment", typeof(System.Windows.HorizontalAlignment),
            typeof(ExtendedTextBoxColumn), new UIPropertyMetadata(System.Windows.HorizontalAlignment.Stretch));

        public static readonly DependencyProperty VerticalAlignmentProperty =
            DependencyProperty.Register("VerticalAlignment", typeof(System.Windows.VerticalAlignment),
            typeof(ExtendedTextBoxColumn), new UIPropertyMetadata(VerticalAlignment.Stretch));

        /// <summary>
        /// Never null after construction; callers add rules to it through ValidationRules.
        /// </summary>
        private List<ValidationRule> validationRules;

        public System.Windows.HorizontalAlignment HorizontalAlignment
        {
            set { SetValue(HorizontalAlignmentProperty, value); }
            get { return (System.Windows.HorizontalAlignment)GetValue(HorizontalAlignmentProperty); }
        }

        public System.Windows.VerticalAlignment VerticalAlignment
        {
            set { SetValue(VerticalAlignmentProperty, value); }
            get { return (System.Windows.VerticalAlignment)GetValue(VerticalAlignmentProperty); }
        }

        private TextAlignment GetTextAlignment()
        {
            TextAlignment textAlignment = TextAlignment.Left;
            // Stretch has no direct text counterpart, so it maps to Justify; for example, Center
            // gives TextAlignment.Center. The enum has only these four members, so the default
            // branch is reached only if an undefined value was cast in.
            switch (HorizontalAlignment)
            {
                case System.Windows.HorizontalAlignment.Stretch: 
                    textAlignment = TextAlignment.Justify; 
                    break;
                case System.Windows.HorizontalAlignment.Right:
                    textAlignment = TextAlignment.Right;
                    break;
                case System.Windows.HorizontalAlignment.Center:
                    textAlignment = TextAlignment.Center;
                    break;
                case System.Windows.HorizontalAlignment.Left:
                    textAlignment = TextAlignment.Left;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(Localization.Language.ValidateTextBoxContentValue, Localization.Language.PleaseSelectAValidHorizontalAlignmentValue);
            }
            return textAlignment;
        }

        /// <summary>
        /// Getter only, so callers change the live list rather than replace it.
        /// </summary>
        public List<ValidationRule> ValidationRules
        {
            get { return validationRules; }
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            FrameworkElement frameworkElement = (FrameworkElement)base.GenerateElement(cell, dataItem);
            // Positions the base display element within the cell rather than aligning the text
            // inside it.
            frameworkElement.HorizontalAlignment = this.HorizontalAlignment;
            frameworkElement.VerticalAlignment = this.VerticalAlignment;

            return frameworkElement;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // The base text column generates a TextBox for editing, so this cast holds.
            var textBox = (TextBox)base.GenerateEditingElement(cell, dataItem);
            textBox.TextAlignment = this.GetTextAlignment();
            textBox.VerticalContentAlignment = this.VerticalAlignment;
            // Each new editing TextBox gets its own subscription.
            textBox.TextChanged += this.MyTextBoxTextChanged;
            var binding = textBox.GetBindingExpression(TextBox.TextProperty);
            var numericValRule = new NumericCellValidationRule();
            // RawProposedValue runs the numeric check on the typed text before conversion, so
            // non-numeric input is rejected before the converter sees it.
            numericValRule.ValidationStep = ValidationStep.RawProposedValue;
            // ParentBinding is reused for every editing element, so without this check each edit
            // would append another numeric and not-a-number pair.
            if (!binding.ParentBinding.ValidationRules.OfType<NumericCellValidationRule>().Any())
            {
                binding.ParentBinding.ValidationRules.Add(numericValRule);
                binding.ParentBinding.ValidationRules.Add(new NaNValidationRule());
            }
            // Caller rules run after the numeric and not-a-number checks. Each goes once into the
            // column's shared binding; a rule added later joins at the next edit.
            foreach (var valRule in validationRules)
            {
                if (!binding.ParentBinding.ValidationRules.Contains(valRule))
                {
                    binding.ParentBinding.ValidationRules.Add(valRule);
                }
            }
            return textBox;
        }

        private void MyTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtbox = sender as TextBox;
            // The handler is attached only to TextBoxes, but this guard returns quietly for any
            // other sender.
            if (txtbox is null)
            {
                return;
            }
            var binding = txtbox.GetBindingExpression(TextBox.TextProperty);
            // Runs the rules against the current text so errors show while typing; updating the
            // source is left to the binding's own trigger.
            binding.ValidateWithoutUpdate();
        }

        public ExtendedTextBoxColumn() : base()
        {
            // Starts empty, so the rule loop in GenerateEditingElement does nothing until callers
            // add rules.
            this.validationRules = new List<ValidationRule>();
        }
    }
}
