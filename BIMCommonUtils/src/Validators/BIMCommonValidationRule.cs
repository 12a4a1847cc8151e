using System;
using System.Globalization;
using System.Windows.Controls;

namespace BIMCommonUtils.Validators
{
    /// <summary>
    /// The BIMCommonValidationRule is used to validate numeric input values and 
    /// supports the include of a unit definition group name to convert values 
    /// according to settings.
    /// The BIMCommonValidationRule class is abstract and must be implemented by
    /// parameter specific validation rules.
    /// </summary>
    /// <example>
    /// public class BIMCommonNumberZeroToInfiniteValidationRule : BIMCommonValidationRule
    /// </example>
    public abstract class BIMCommonValidationRule : ValidationRule
    {
       protected const string NOT_DEFINED = "not_defined";

       #region Properties

       #region UnitDefinitionGroupName (get, set)
       /// <summary>
       /// Gets or sets the name of the unit definition group used to identify parameter 
       /// values in required unit.
       /// </summary>
       public string UnitDefinitionGroupName { get; set; }
       #endregion UnitDefinitionGroupName (get, set)

       #region Settings (get, set)
       /// <summary>
       /// Gets or sets the setting to use to identify unit for parameter values.
       /// </summary>
       public BIMCommonUtils.Converters.Units.IAbstractSettings Settings { get; set; }
       #endregion Settings (get, set)

       #region ErrorMessage (get, set)
       /// <summary>
       /// Gets or sets the error message describing valid input.
       /// </summary>
       public string ErrorMessage { get; set; }
       #endregion ErrorMessage (get, set)

       #endregion Properties

       #region Functions

       #region GetValueFromObject (virtual)
       /// <summary>
       /// Gets numeric value from object value and define corresponding unit from settings.
       /// NOTE: This is a convenience function designed to be invoked by a implementing class.
       /// </summary>
       /// <param name="value">Object value.</param>
       /// <param name="cultureInfo">Culture info.</param>
       /// <returns>Double value.</returns>
       protected virtual double GetValueFromObject(object value, CultureInfo cultureInfo)
       {
            double parsedValue = default(double);

            // Overrides may replace this parsing. The culture given by the caller is passed on to
            // the parser unchanged.
            parsedValue = ValueConversionUtils.ParseValue(value, cultureInfo);

            return parsedValue;
       }
       #endregion GetValueFromObject

       #endregion Functions

       #region Constructor

       /// <summary>
       /// Protected, so only derived rules construct it. Settings stays null until a caller assigns
       /// it.
       /// </summary>
       protected BIMCommonValidationRule()
       {
           //---
           // Setting up validation rule default.
           //---
           UnitDefinitionGroupName = NOT_DEFINED;

           // Empty rather than null, so reading the message before it is set never yields null.
           ErrorMessage = String.Empty;
       }

       #endregion Constructor
    }
}
