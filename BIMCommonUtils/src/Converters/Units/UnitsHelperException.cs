/*
 * Thrown by UnitsHelper when a group has no single base or default unit.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BIMCommonUtils.Converters.Units
{
    public class UnitsHelperException : Exception
    {
        public UnitsHelperException(string message) : base(message)
        {
        }
    }
}
