/*
 * A DataGrid combo-box column whose editing combo box writes each new selection into the row's
 * data model at once and then leaves edit mode. GenerateEditingElement builds the base combo box,
 * hooks the selection handler and keeps the row item in Tag. The handler reads the property path
 * from the combo box's SelectedItem binding, compares the model's current string value with the
 * selection, and commits the cell when they differ or cancels the edit when they match.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;

namespace GeoSoilProfile
{
    /// <summary>
    /// 自定义属性页表控件中下拉框列
    /// </summary>
    public class DataGridComboColumnFix : DataGridComboBoxColumn
    {
        public DataGridComboColumnFix() : base() { }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            ComboBox box = (ComboBox) base.GenerateEditingElement(cell, dataItem);
            box.SelectionChanged += ComboBox_SelectionChanged;
            // Tag keeps the row item so the handler can reach the model from the combo box alone.
            box.Tag = dataItem;

            return box;
        }

        /// <summary>
        /// 当数据发生更改，同步到模型
        /// 脱离编辑状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox target = e.OriginalSource as ComboBox;
            BindingExpression exp = target.GetBindingExpression(ComboBox.SelectedItemProperty);

            // A cleared selection writes nothing and leaves the cell in edit mode.
            if (target.SelectedValue == null)
                return;

            GeoSoilDatabase.DB.GeoSoilDataModel model = target.Tag as GeoSoilDatabase.DB.GeoSoilDataModel;
            if (model == null)
                return;

            // The path of the SelectedItem binding names the model property that receives the
            // value.
            Binding bind = exp.ParentBinding;
            PropertyPath str = bind.Path;
            // A non-string selection turns into null here, so it is compared as null.
            if (model.GetStringValue(str.Path) != target.SelectedValue as string)
            {
                model.SetPropertyValue(str.Path, target.SelectedValue);
                this.CommitCellEdit((FrameworkElement)sender);
            }
            else
                this.CancelCellEdit((FrameworkElement)sender, target.SelectedValue);
        }
    }
}
