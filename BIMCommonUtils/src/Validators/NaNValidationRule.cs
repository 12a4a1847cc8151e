/*
 * WPF validation rule that rejects input which cannot be parsed as a double under the binding's
 * culture, or which parses to NaN, reporting the same localized message for both.
 */
using System;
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
    /// <summary>
    /// Fails when the value is not a number or converts to NaN.
    /// </summary>
    public class NaNValidationRule : ValidationRule
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double d;
            try
            {
                // A null value converts to 0 and so passes; strings are parsed with the culture's
                // separators.
                d = Convert.ToDouble(value, cultureInfo);
            }
            catch (FormatException)
            {
                return new ValidationResult(false, Texts.ValidationMessages.ValueNaN);
            }
            // A string matching the culture's NaN symbol parses without error, so this check is
            // what rejects it.
            bool bIsError = double.IsNaN(d);

            if (bIsError)
                return new ValidationResult(false, Texts.ValidationMessages.ValueNaN);
            else
                return new ValidationResult(true, null);
        }
    }
}
