/*
 * Pushes unit choices from the side-menu combo boxes into the shared RobotUnitSettings.Instance
 * object. strUnitPrecision reads the group, unit name and precision from XML attributes of the
 * selected item. comboBoxSetUnitPrecision_SelectionChanged reads them from the group's stored
 * element and adds the selected index. Either handler catches and ignores any exception.
 */
using System.Windows.Controls;
using System.Xml.Linq;
using BIMCommonUtils.Converters.Units;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using TabModule.View.SideMenu;

namespace TabModule.SideMenu
{
    public partial class UnitsControl
    {
        public UnitsControl()
        {
            InitializeComponent();
        }


        void strUnitPrecision(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The group name is the first attribute of the selected element's parent, so each
                // item must sit inside a group element.
                string attributeStr = ((sender as System.Windows.Controls.ComboBox)?.SelectedItem as XElement).Parent.FirstAttribute.Value;
                string nameUnit = (string)((sender as System.Windows.Controls.ComboBox)?.SelectedItem as XElement).FirstAttribute.Value;
                // Precision is the item's third attribute, parsed with the invariant culture so
                // that "0.01" reads the same in every locale; if parsing fails, newPre stays 0.
                double.TryParse((string)((sender as System.Windows.Controls.ComboBox)?.SelectedItem as XElement)
                    .FirstAttribute.NextAttribute.NextAttribute.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var newPre);
                RobotUnitSettings.Instance.SetRobotUnit(attributeStr, nameUnit, newPre);
            }
            catch
            {
            }
        }

        private void comboBoxSetUnitPrecision_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                
                string groupName = (sender as ComboBoxSetUnitPrecision)?.GroupUnitName;



                string unitName; double newPrecision; int indexUnit;

                // The unit name and precision come from the group's stored element, not from the
                // chosen item; only the index comes from the combo box.
                RobotUnitSettings.Instance.Dictionary.TryGetValue((string)(sender as ComboBoxSetUnitPrecision).GroupUnitName, out var tempGroup);
                unitName = (string)tempGroup.FirstAttribute.Value;
                double.TryParse((string)tempGroup.FirstAttribute.NextAttribute.NextAttribute.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out newPrecision);
                indexUnit = 0;

                // A negative index such as -1 (no selection) is sent as 0, and the box is moved to
                // its first item.
                if ((sender as ComboBoxSetUnitPrecision).SelectedIndex >= 0)
                {
                    indexUnit = (sender as ComboBoxSetUnitPrecision).SelectedIndex;
                }
                else
                {
                    (sender as ComboBoxSetUnitPrecision).SelectedIndex = 0;
                }

                RobotUnitSettings.Instance.SetRobotUnit(groupName, unitName, newPrecision, indexUnit); 
            }
            catch
            {
            }
        }
    }
}
