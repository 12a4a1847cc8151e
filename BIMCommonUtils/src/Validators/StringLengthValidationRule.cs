/*
 * WPF validation rule that fails when the text form of a value is longer than MaxLength, which
 * defaults to 150 and can be set per use; null values and values of equal or shorter length pass.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Microsoft.Win32;
using System.Windows.Media.Media3D;
using System.Windows.Interop;
using System.Xml.Serialization;
using System.Windows.Controls.Primitives;

namespace BIMCommonUtils.Validators
{
    public class StringLengthValidationRule : ValidationRule
    {
        #region Properties

        public int MaxLength { get; set; }
        #endregion

        #region Constructors
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StringLengthValidationRule()
        {
            this.MaxLength = 150;
        }
        #endregion

        #region Methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // assume success
            ValidationResult validationResult = new ValidationResult(true, null);

            // Null passes because there is nothing to measure; other values are measured through
            // ToString, so with MaxLength 150 a 151-character value fails while 150 characters
            // pass.
            if (value != null)
            {
                // make sure the item is not too long
                if (value.ToString().Length > this.MaxLength)
                    validationResult = new ValidationResult(false, string.Format(Texts.ValidationMessages.ValueLength, this.MaxLength.ToString()));
            }
            // The result stays the success value unless the length check replaced it.
            return validationResult;
        }
        #endregion
    }
}
