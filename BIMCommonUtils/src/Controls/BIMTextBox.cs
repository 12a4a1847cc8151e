/*
 * A WPF text box that takes its style from a Controls.xaml dictionary in its own assembly and adds
 * numeric and NaN validation rules to its Text binding when the data context changes. Typing
 * validates the text without writing it to the source. On losing focus, valid text is pushed for
 * LostFocus or Default triggers and the binding is reapplied. An opt-in flag then re-reads the
 * target from the source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Linq;

namespace BIMCommonUtils.Controls
{
    public class BIMTextBox : TextBox
    {
        /// <summary>
        /// Defaults to false, so losing focus only refreshes from the source when a caller sets it.
        /// </summary>
        public static readonly DependencyProperty
            UpdateTargetOnLostFocusProperty =
                DependencyProperty.Register("UpdateTargetOnLostFocus",
                    typeof(bool), typeof(BIMTextBox),
                    new PropertyMetadata(false));

        public bool UpdateTargetOnLostFocus
        {
            get
            {
                return (bool)GetValue(UpdateTargetOnLostFocusProperty);
            }
            set
            {
                SetValue(UpdateTargetOnLostFocusProperty, value);
            }
        }

        ResourceDictionary resourceFilesDictionary;

        // Default constructor: initializes the appropriate
        // style key for the content control.
        public BIMTextBox()
        {
            // Rule attachment is retried on every data context change, so a Text binding set after
            // construction still gets its rules.
            DataContextChanged += OnDataContextChanged;

            resourceFilesDictionary = new ResourceDictionary();
            var assemblyName = this.GetType().Assembly.GetName();

            // The resource path carries the assembly's name and version, so the dictionary is
            // loaded from this same assembly build.
            resourceFilesDictionary.Source = new Uri($"/{assemblyName.Name};v{assemblyName.Version};component/Styles/Controls.xaml", UriKind.RelativeOrAbsolute);

            // The as-cast yields null if the key is absent, leaving the default TextBox style.
            Style = resourceFilesDictionary["BimValidatedTextBoxStyle"] as Style;

            LostFocus += new RoutedEventHandler(BimValidatedTextBox_LostFocus);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Rules are added only when Text is bound, and only once per binding.
            if (GetBindingExpression(TextProperty) == null || GetBindingExpression(TextProperty).ParentBinding.ValidationRules.OfType<Validators.NumericCellValidationRule>().Any())
                return;

            GetBindingExpression(TextProperty).ParentBinding.ValidationRules.Add(new Validators.NumericCellValidationRule());

            // Added after the numeric rule, so it runs second within the same validation step.
            GetBindingExpression(TextProperty).ParentBinding.ValidationRules.Add(new Validators.NaNValidationRule());
        }

        // Event handlers
        void BimValidatedTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var binding = GetBindingExpression(TextBox.TextProperty);
            if (binding == null)
                return;

            if (binding.ValidateWithoutUpdate())
            {
                // A LostFocus trigger, explicit or Text's Default, pushes here, before the binding
                // is reapplied below and the old expression can push no more.
                if (binding.ParentBinding.UpdateSourceTrigger == UpdateSourceTrigger.LostFocus || binding.ParentBinding.UpdateSourceTrigger == UpdateSourceTrigger.Default)
                    binding.UpdateSource();

                // Clearing Text and setting the same Binding again replaces the old expression
                // with a new one.
                var newBinding = (Binding)binding.ParentBinding;
                ClearValue(TextProperty);
                this.SetBinding(TextBox.TextProperty, newBinding);
            }

            if (!UpdateTargetOnLostFocus)
                return;

            if (binding.Status != BindingStatus.Active)
                return;

            binding.UpdateTarget();
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            var textPropertyBinding = GetBindingExpression(TextProperty);
            if (textPropertyBinding == null)
                return;

            // Runs the rules on each edit so errors show while typing, without updating the
            // source.
            textPropertyBinding.ValidateWithoutUpdate();
        }
    }
}
