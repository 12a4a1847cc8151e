/*
 * WPF validation rule that rejects a value unless it is a non-empty string; the failing result
 * carries the message Texts.ValidationMessages.ValueNotEmpty.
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

#region  Namespaces

namespace BIMCommonUtils.Validators
{
    public class NotNullValidationRule : ValidationRule
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The as cast yields null for any non-string value, such as a number, so those values
            // fail here just as null and empty text do.
            string sValue = value as string;
            bool bIsError = string.IsNullOrEmpty(sValue);

            if (bIsError)
                return new ValidationResult(false, Texts.ValidationMessages.ValueNotEmpty);
            else
                return new ValidationResult(true, null);
        }
    }
}

#endregion
