/*
 * Supplies a DataGrid template column whose cell templates produce ComboBoxes. Display cells with
 * no selected value get empty text. Editing cells keep their row item in Tag, and their
 * SelectionChanged handler uses it. That handler writes a changed selection into the row's
 * GeoSoilDataModel, through the path of the SelectedItem binding, and then commits the cell; an
 * unchanged selection cancels the edit instead.
 */
using HWND = System.IntPtr;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using PropertyPath = System.Windows.PropertyPath;
using GeoSoilDatabase.DB;


namespace GeoSoilProfile
{
    public class DataGridTemplateFix : DataGridTemplateColumn
    {
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // The template root must be a ComboBox, or this cast throws InvalidCastException.
            ComboBox uiEditElement = (ComboBox)base.GenerateElement(cell, dataItem);
            if (uiEditElement.SelectedValue == null)
                uiEditElement.Text = "";
            return uiEditElement;
        }
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            ComboBox uiEditElement = (ComboBox)base.GenerateEditingElement(cell, dataItem);
            // The handler reads the row model back from Tag.
            uiEditElement.Tag = dataItem;
            uiEditElement.SelectionChanged += new SelectionChangedEventHandler(ComboBox_SelectionChanged);
            return uiEditElement;
        }



        public void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cmb = e.OriginalSource as ComboBox;
            if (cmb == null) return;
            var be = cmb.GetBindingExpression(Selector.SelectedItemProperty);

            if (cmb.SelectedValue == null)
            {
                cmb.Text = "";
                return;
            }

            var data = cmb.Tag as GeoSoilDataModel;
            if (data == null) return;
            var str = cmb.SelectedValue as string;
            // If the property already holds "Clay" and "Clay" is selected, nothing is written and
            // the edit is cancelled.
            var prop = (data.GetStringValue(be.ParentBinding.Path.Path));
            if (prop != str)
            {
                data.SetPropertyValue(be.ParentBinding.Path.Path, cmb.SelectedValue);
                CommitEdit((FrameworkElement)sender);
            }
            else
                CancelCellEdit((FrameworkElement)sender, cmb.SelectedValue);
        }

        public void CommitEdit(FrameworkElement element)
        {
            this.CommitCellEdit(element);
        }
    }
}
