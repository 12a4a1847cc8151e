/*
 * Converts numbers between a base unit and the units defined in an XML unit file next to the
 * assembly, and formats them for display. The file is loaded on first use into one static document
 * that every method queries. Lookup methods pick Unit elements under a group element by their
 * attributes. The conversion methods then apply that element's UnitFactor and OperationType. The
 * Revit and Robot helpers combine both steps, using the single unit flagged for that interface.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using BIMCommonUtils.Texts;

namespace BIMCommonUtils.Converters.Units
{
	public class UnitsHelper
	{
		private const string UnitFactor = "UnitFactor";

		private const string IsImperial = "IsImperial";

		private const string Unit = "Unit";

		/// <summary>
		/// Shared cache, filled once by GetXDocument; it stays non-null after the first call, even
		/// when loading fails.
		/// </summary>
		private static XDocument _xDoc;

		private static XDocument GetXDocument()
		{
			if (_xDoc == null)
			{
				string text = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				try
				{
					// Tries the file beside the executing assembly first, then a second source. If
					// both throw, an empty document is used, so every later query yields no units
					// instead of throwing.
					try
					{
						string path = Path.Combine(text, "udunits2Units.xml");
						_xDoc = XDocument.Load(path);
					}
					catch
					{
						_xDoc = XDocument.Load(ExceptionMessages.XDocumentFailed);
					}
				}
				catch
				{
					_xDoc = new XDocument();
				}
			}
			return _xDoc;
		}

		public IEnumerable<XElement> GetUnits(GroupsEnum groupType)
		{
			return GetUnits(groupType.ToString());
		}

		public IEnumerable<XElement> GetUnits(string groupTypeAsString)
		{
			// Matches every Unit element at any depth under any element named after the group. An
			// unknown group gives an empty sequence.
			return from m in GetXDocument().Descendants(groupTypeAsString).Descendants(Unit)
				select m;
		}

		public static XElement GetDefaultUnit(GroupsEnum groupType, bool imperial)
		{
			// The incoming flag is overwritten, so the search below always looks for units whose
			// IsImperial attribute is false.
			imperial = false;
			double factor = 1.0;
			switch (groupType)
			{
			case GroupsEnum.Power:
				factor = 0.0;
				break;
			case GroupsEnum.Force:
			case GroupsEnum.Torque:
			case GroupsEnum.ROBOT_MOMENT:
				factor = 1000.0;
				break;
			case GroupsEnum.VolumeUnit:
				factor = 1E-06;
				break;
			case GroupsEnum.Temperature:
				factor = 0.0;
				break;
			case GroupsEnum.Flow:
				factor = 0.0;
				break;
			case GroupsEnum.Angle:
				factor = 0.0174532925;
				break;
			case GroupsEnum.LinearHeatTransferCoefficient:
				factor = 0.0;
				break;
			case GroupsEnum.Stress:
				factor = 1E+06;
				break;
			case GroupsEnum.PIPING_TEMPERATURE:
				factor = 0.0;
				break;
			case GroupsEnum.ThermalTransmitters:
				factor = 0.0;
				break;
			}
			// Selects units whose factor is within 1E-07 of the chosen factor. For example, Stress
			// looks for a factor of 1E+06, and groups not in the switch keep 1.0.
			IEnumerable<XElement> descendants = GetXDocument().Descendants(groupType.ToString()).Descendants(Unit).Where((XElement s) => Math.Abs((double)s.Attribute(UnitFactor) - factor) < 1E-07 && (bool)s.Attribute(IsImperial) == imperial);
			// Both no match and more than one match are treated as failure, so a duplicate factor
			// in the XML makes this throw.
			if (descendants.Count() != 1)
			{
				throw new UnitsHelperException(string.Format(ExceptionMessages.BaseUnitNotFoundException, imperial, groupType));
			}
			return descendants.First();
		}

		public static XElement GetUnitByName(string groupName, string unitName)
		{
			XElement xElement = null;
			// Group elements are matched by name at any depth, so units from every element with
			// that name are searched.
			IEnumerable<XElement> enumerable = from n in GetXDocument().Descendants()
				where n.Name == groupName
				select n;
			IEnumerable<XElement> enumerable2 = from o in enumerable.Descendants()
				where o.Name == Unit && o.Attribute(UnitAttributes.Key.ToString()).Value == unitName
				select o;
			try
			{
				// Count runs the lazy query here. A Unit without a Key attribute throws inside the
				// try, is logged, and leaves the result null. Zero or several matches also return
				// null.
				if (enumerable2.Count() == 1)
				{
					foreach (XElement item in enumerable2)
					{
						xElement = item;
					}
				}
			}
			catch
			{
				Debug.WriteLine(Stringify.UnitNotFound(groupName, unitName));
			}
			return xElement;
		}

		public static XElement GetUnit(XElement element)
		{
			XElement xElement = null;
			if (element == null)
			{
				return xElement;
			}
			// An element matches only if Key, UnitFactor, UnitName and UnitSymbol all equal the
			// given element's values as strings, so "1" and "1.0" count as different.
			IEnumerable<XElement> enumerable = GetXDocument().Descendants().Where((XElement c) => c.Name == Unit && c.Attribute(UnitAttributes.Key.ToString()).Value == element.Attribute(UnitAttributes.Key.ToString()).Value && c.Attribute(UnitAttributes.UnitFactor.ToString()).Value == element.Attribute(UnitAttributes.UnitFactor.ToString()).Value && c.Attribute(UnitAttributes.UnitName.ToString()).Value == element.Attribute(UnitAttributes.UnitName.ToString()).Value && c.Attribute(UnitAttributes.UnitSymbol.ToString()).Value == element.Attribute(UnitAttributes.UnitSymbol.ToString()).Value);
			try
			{
				if (enumerable.Count() == 1)
				{
					foreach (XElement item in enumerable)
					{
						xElement = item;
					}
				}
			}
			catch
			{
				Debug.WriteLine(Stringify.UnitNotFound(element.ToString()));
			}
			return xElement;
		}

		public static double GetBase(double value, XElement element)
		{
			// Parsed with the invariant culture, so the XML must use '.' as the decimal separator
			// whatever the machine locale is.
			double factor = double.Parse(element.Attribute(UnitAttributes.UnitFactor.ToString()).Value, CultureInfo.InvariantCulture);
			double result = value;
			string operationType = element.Attribute(UnitAttributes.OperationType.ToString()).Value;
			// Converts from the unit to the base unit. An unknown OperationType, or a Temperature
			// unit other than Fahrenheit, returns the value unchanged.
			switch (operationType)
			{
			case "Multiplication":
				result = value * factor;
				break;
			case "Addition":
				result = value + factor;
				break;
			case "Temperature":
				{
					string key = element.Attribute(UnitAttributes.Key.ToString()).Value;
					if (key == "Fahrenheit")
					{
						// Example: 32 becomes (32 + 459.67) * 5 / 9 = 273.15.
						result = (value + 459.67) * 5.0 / 9.0;
					}
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Inverse of GetBase: it divides or subtracts where GetBase multiplies or adds, so
		/// GetValueInUnits(GetBase(v, e), e) returns v for these cases.
		/// </summary>
		public static double GetValueInUnits(double value, XElement element)
		{
			double factor = double.Parse(element.Attribute(UnitAttributes.UnitFactor.ToString()).Value, CultureInfo.InvariantCulture);
			double result = value;
			string operationType = element.Attribute(UnitAttributes.OperationType.ToString()).Value;
			switch (operationType)
			{
			case "Multiplication":
				result = value / factor;
				break;
			case "Addition":
				result = value - factor;
				break;
			case "Temperature":
				{
					string key = element.Attribute(UnitAttributes.Key.ToString()).Value;
					if (key == "Fahrenheit")
					{
						// Example: 273.15 becomes 273.15 * 9 / 5 - 459.67 = 32.
						result = value * 9.0 / 5.0 - 459.67;
					}
					break;
				}
			}
			return result;
		}

		public static string GetDisplay(double value, XElement element)
		{
			return GetDisplay(value, element, "");
		}

		public static string GetDisplay(double value, XElement element, string mask)
		{
			// The value is expected in base units and is converted before formatting.
			double valueInUnits = GetValueInUnits(value, element);
			string text;
			if (mask == null || mask == string.Empty)
			{
				// The infinity check uses the input value rather than the converted one. Infinite
				// input gives "#" only when no mask is given.
				if (value != double.PositiveInfinity && value != double.NegativeInfinity)
				{
					// The element's Precision attribute is used as a .NET numeric format string
					// and is formatted under the current culture.
					text = valueInUnits.ToString(element.Attribute(UnitAttributes.Precision.ToString()).Value);
				}
				else
				{
					text = "#";
				}
			}
			else
			{
				text = valueInUnits.ToString(mask);
			}
			return text;
		}

		public static string GetFormattedValue(double value, XElement element)
		{
			return GetDisplay(value, element);
		}

		public static string GetDisplayNameUnit(XElement element)
		{
			string text = element.Attribute(UnitAttributes.UnitSymbol.ToString()).Value.ToString();
			return text;
		}

		public static string GetFormattedDisplayNameUnit(XElement element)
		{
			string text = element.Attribute(UnitAttributes.FormattedUnitSymbol.ToString()).Value.ToString();
			return text;
		}

		public static string GetDisplayWithUnit(double value, XElement element)
		{
			// Joins the default-format text and the plain UnitSymbol with one space, for example
			// "2.50 m" if Precision is "0.00".
			string text = GetDisplay(value, element) + " " + element.Attribute(UnitAttributes.UnitSymbol.ToString()).Value.ToString();
			return text;
		}

		public static double GetSharpAngle(double angle)
		{
			// Removes whole multiples of pi, truncating toward zero. For 4.0: 4/pi ≈ 1.27 becomes
			// 1, and 4 - pi ≈ 0.858.
			double num = angle - (int)(angle / 3.1415926535897931) * 3.1415926535897931;
			// Folds values of pi/2 or more back below pi/2. For 2.0: pi - 2 ≈ 1.142. A negative
			// input stays negative, for example -2.0 returns -2.0.
			if (num >= 1.5707963267948966)
			{
				num = 3.1415926535897931 - num;
			}
			return num;
		}

		public static double FromRevitInterface(double value, GroupsEnum unitGroup)
		{
			// Revit values are read as being in the unit flagged IsDatabaseUnit, and GetBase
			// brings them to base units.
			XElement xElement = GetDefaultUnitForRevit(unitGroup);
			bool flag = xElement != null;
			if (!flag)
			{
				throw new UnitsHelperException("Default unit not found in " + unitGroup);
			}
			return GetBase(value, xElement);
		}

		public static double FromRobotInterface(double value, GroupsEnum unitGroup)
		{
			// Robot values are read as being in the unit flagged IsRobotDatabaseUnit.
			XElement xElement = GetDefaultUnitForRobotOm(unitGroup);
			bool flag = xElement != null;
			if (!flag)
			{
				throw new UnitsHelperException("Unit is not supported: " + unitGroup.ToString());
			}
			return GetBase(value, xElement);
		}

		public static double ToRobotInterface(double value, GroupsEnum unitGroup)
		{
			XElement xElement = GetDefaultUnitForRobotOm(unitGroup);
			bool flag = xElement != null;
			if (!flag)
			{
				throw new UnitsHelperException("Unit is not supported: " + unitGroup.ToString());
			}
			return GetValueInUnits(value, xElement);
		}

		public static double ToRevitInterface(double value, GroupsEnum unitGroup)
		{
			XElement xElement = GetDefaultUnitForRevit(unitGroup);
			bool flag = xElement != null;
			if (!flag)
			{
				throw new UnitsHelperException("Unit is not supported: " + unitGroup.ToString());
			}
			return GetValueInUnits(value, xElement);
		}

		private static XElement GetDefaultUnitForRobotOm(GroupsEnum c)
		{
			// The flag is compared after ToUpper, so "y" and "Y" both match. A missing or empty
			// attribute never matches.
			IEnumerable<XElement> enumerable = from m in GetXDocument().Descendants(c.ToString()).Descendants("Unit")
				where (string)m.Attribute(UnitAttributes.IsRobotDatabaseUnit.ToString()) != null && (string)m.Attribute(UnitAttributes.IsRobotDatabaseUnit.ToString()) != string.Empty && ((string)m.Attribute(UnitAttributes.IsRobotDatabaseUnit.ToString())).ToUpper() == "Y"
				select m;
			// Returns null unless exactly one unit in the group is flagged. The public interface
			// methods turn that null into a UnitsHelperException.
			if (enumerable.Count() != 1)
			{
				return null;
			}
			return enumerable.First();
		}

		private static XElement GetDefaultUnitForRevit(GroupsEnum c)
		{
			IEnumerable<XElement> enumerable = from m in GetXDocument().Descendants(c.ToString()).Descendants("Unit")
				where (string)m.Attribute(UnitAttributes.IsDatabaseUnit.ToString()) != null && (string)m.Attribute(UnitAttributes.IsDatabaseUnit.ToString()) != string.Empty && ((string)m.Attribute(UnitAttributes.IsDatabaseUnit.ToString())).ToUpper() == "Y"
				select m;
			if (enumerable.Count() != 1)
			{
				return null;
			}
			return enumerable.First();
		}
	}
}
