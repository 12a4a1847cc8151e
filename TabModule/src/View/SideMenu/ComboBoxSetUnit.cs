/*
 * A ComboBox that picks the unit for one named group of unit settings. On Loaded it requires
 * GroupUnitName and sets its DataContext to the unit list UnitsHelper returns for that group. Each
 * later selection that is an XElement is written into the settings object under the same group
 * name.
 */
namespace TabModule.View.SideMenu
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using BIMCommonUtils.Converters.Units;

    public class ComboBoxSetUnit : ComboBox
    {
        /// <summary>
        /// Defaults to string.Empty, which the Loaded handler treats as unset and rejects.
        /// </summary>
        public static readonly DependencyProperty GroupUnitNameProperty = DependencyProperty.Register(
            "GroupUnitName", 
            typeof(string), 
            typeof(ComboBoxSetUnit), 
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty AppUnitSettingsProperty = DependencyProperty
            .Register("AppUnitSettings", typeof(RobotUnitSettings), typeof(ComboBoxSetUnit), new PropertyMetadata(null));

        public ComboBoxSetUnit()
        {
            this.Loaded += this.OnComboBoxSetUnitOnLoaded;
            this.SelectionChanged += this.OnComboBoxSelectionChanged;
        }

        public string GroupUnitName
        {
            get
            {
                return (string)this.GetValue(GroupUnitNameProperty);
            }
            set
            {
                // The group-name check runs only in this wrapper; a value set straight through
                // SetValue on GroupUnitNameProperty skips it.
                if (!this.AppUnitSettingsWhenNull.Dictionary.ContainsKey(value))
                {
                    throw new Exception("Wrong value. Value should be exists between RobotUnitSettings group names");
                }

                this.SetValue(GroupUnitNameProperty, value);
            }
        }

        public RobotUnitSettings AppUnitSettings
        {
            get
            {
                return (RobotUnitSettings)this.GetValue(AppUnitSettingsProperty);
            }

            set
            {
                this.SetValue(AppUnitSettingsProperty, value);
            }
        }

        private RobotUnitSettings AppUnitSettingsWhenNull
        {
            get
            {
                // With no settings supplied, each call builds a new RobotUnitSettings, so checks
                // and writes then go to a fresh object.
                if (this.AppUnitSettings == null)
                {
                    return new RobotUnitSettings();
                }

                return this.AppUnitSettings;
            }
        }

        private void OnComboBoxSelectionChanged(object e, SelectionChangedEventArgs args)
        {
            var comboBoxSetUnit = e as ComboBoxSetUnit;

            if (comboBoxSetUnit != null)
            {
                // Only XElement items are written; any other item, or null from a cleared
                // selection, is ignored.
                var unitString = comboBoxSetUnit.SelectedItem as System.Xml.Linq.XElement;
                if (unitString != null)
                    this.AppUnitSettingsWhenNull.SetXElement(this.GroupUnitName, unitString);
            }
        }

        private void OnComboBoxSetUnitOnLoaded(object e, RoutedEventArgs args)
        {
            // Throws while loading if no group name was given, because the empty default names no
            // unit group.
            if (this.GroupUnitName == string.Empty)
            {
                throw new Exception("Wrong value. Value should be exists between RobotUnitSettings group names");
            }

            var unitsHelper = new UnitsHelper();
            var unitsList = unitsHelper.GetUnits(this.GroupUnitName);
            // A null unit list leaves the existing DataContext unchanged.
            if (unitsList != null)
                this.DataContext = unitsList;
        }
    }
}
