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
    /// Fails only when the value converts to NaN.
    /// </summary>
    public class NaNValidationRule : ValidationRule
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double d = Convert.ToDouble(value);
            bool bIsError = double.IsNaN(d);

            if (bIsError)
                return new ValidationResult(false, Texts.ValidationMessages.ValueNaN);
            else
                return new ValidationResult(true, null);
        }
    }
}
