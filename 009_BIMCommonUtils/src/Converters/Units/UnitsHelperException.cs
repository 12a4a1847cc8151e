using System;
using System.Windows;
using System.Windows.Controls;

namespace BIMCommonUtils.Converters.Units
{
    /// <summary>
    /// Declares no constructors, so instances carry no custom message or inner exception.
    /// </summary>
    public class UnitsHelperException : Exception
    {
    }
}
