/*
 * Hosts a Windows Forms DataGridView inside the WPF control's formHost and adds click tracking, a
 * right-click menu and colour cues while cells are edited. Mouse clicks and key releases record
 * the row under the pointer or the current row, and a right-click also records the column's data
 * property before showing contextMenuStrip at the pointer. Editing a numeric text cell turns it
 * light green at CellBeginEdit and resets it to white at CellEndEdit. While typing, the editor box
 * turns coral for text that is not a number and green for text that is. Data errors raised by the
 * grid are not rethrown.
 */
namespace CommonControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    /// <summary>
    /// DataGridForms.xaml 的交互逻辑
    /// </summary>
    public partial class DataGridForms : UserControl
    {
        /// <summary>
        /// 表格控件
        /// </summary>
        private System.Windows.Forms.DataGridView dataGrid;
        /// <summary>
        /// 右键菜单
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        
        /// <summary>
        /// 单元格编辑前的值
        /// </summary>
        private double cellOriginalValue;

        /// <summary>
        /// 右键菜单
        /// </summary>
        public System.Windows.Forms.ContextMenuStrip ContextMenu
        {
            get
            {
                return contextMenuStrip;
            }
        }

        private bool statusFlag = false;

        private bool StatusFlag
        {
            get
            {
                return statusFlag;
            }
            set
            {
                statusFlag = value;
            }
        }
        /// <summary>
        /// 鼠标点到的所在列Index
        /// </summary>
        private int hitColumnIndex;
        /// <summary>
        /// 鼠标点到的所在行Index
        /// </summary>
        private int hitRowIndex;

        /// <summary>
        /// 鼠标点到的所在列Index
        /// </summary>
        public int HitColumnIndex
        {
            get
            {
                return hitColumnIndex;
            }
            set
            {
                hitColumnIndex = value;
            }
        }
        /// <summary>
        /// 鼠标点到的所在行Index
        /// </summary>
        public int HitRowIndex
        {
            get
            {
                return hitRowIndex;
            }
            private set
            {
                hitRowIndex = value;
            }
        }
        /// <summary>
        /// 截面的尺寸（单位mm）
        /// </summary>
        private double sectionWidthValue = 0;
        /// <summary>
        /// 截面的尺寸（单位mm）
        /// </summary>
        public double SectionWidthVaule
        {
            get
            {
                return sectionWidthValue;
            }
            set
            {
                sectionWidthValue = value;
            }
        }

        /// <summary>
        /// 鼠标点到的所在列属性名称
        /// </summary>
        private string hitColumnPropertyName;
        /// <summary>
        /// 鼠标点到的所在列属性名称
        /// </summary>
        public string HitColumnPropertyName
        {
            get
            {
                return hitColumnPropertyName;
            }
            set
            {
                hitColumnPropertyName = value;
            }
        }
        /// <summary>
        /// 右键菜单列表
        /// </summary>
        public System.Windows.Forms.ToolStripItemCollection ContextMenuItems
        {
            get
            {
                return contextMenuStrip.Items;
            }
        }
        /// <summary>
        /// 表格控件
        /// </summary>
        public System.Windows.Forms.DataGridView InnerDataGrid
        {
            get
            {
                return dataGrid;
            }
        }

        /// <summary>
        /// Builds the grid and menu before InitializeComponent, wires every grid handler, and only
        /// then hands the grid to formHost. The menu is never assigned as the grid's
        /// ContextMenuStrip; it appears only through grid_MouseClick.
        /// </summary>
        public DataGridForms()
        {
            dataGrid = new System.Windows.Forms.DataGridView();
            contextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            InitializeComponent();
            contextMenuStrip.Name = "contextMenuStrip";
            // Size is in Windows Forms pixels: 153 wide, 70 high.
            contextMenuStrip.Size = new System.Drawing.Size(153, 70);
            dataGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(grid_KeyUp);
            dataGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(grid_MouseClick);
            dataGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(grid_CellBeginEdit);
            dataGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(grid_DataError);
            dataGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(grid_CellEndEdit);
            dataGrid.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(InnerDataGrid_EditingControlShowing);
            formHost.Child = dataGrid;
        }

        /// <summary>
        /// 表格键盘按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grid_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // CurrentRow is null when the grid has no current cell, such as an empty grid. In that
            // case the last clicked row is kept.
            if (dataGrid.CurrentRow != null)
            {
                HitRowIndex = dataGrid.CurrentRow.Index;
            }
        }
        /// <summary>
        /// 表格单元格值编辑改变后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grid_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // The cast yields null for any cell that is not a text box cell, such as a check box
            // or combo cell. Those cells skip the colour reset and only get the refresh.
            System.Windows.Forms.DataGridViewTextBoxCell cell = InnerDataGrid[e.ColumnIndex, e.RowIndex] as System.Windows.Forms.DataGridViewTextBoxCell;
            if (cell != null && cell.Style != null)
            {
                // Only the exact light green set in grid_CellBeginEdit is replaced, and it becomes
                // white rather than the cell's earlier colour. Cells that end an edit with any
                // other back colour keep it.
                if (cell.Style.BackColor == System.Drawing.Color.FromArgb(0x99, 0xff, 0x99))
                {
                    cell.Style.BackColor = System.Drawing.Color.FromArgb(0xff, 0xff, 0xff);
                }
            }
            InnerDataGrid.Refresh();
        }
        /// <summary>
        /// 表格单元格值输入错误
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grid_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            // Lets a bad value, such as "abc" typed into a double column, fail without the grid
            // rethrowing it as an exception.
            e.ThrowException = false;
        }


        /// <summary>
        /// 表格鼠标点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grid_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.DataGridView dataGridView = sender as System.Windows.Forms.DataGridView;
            // Any click other than a right-click, or a sender that is not a grid, ends here. A
            // left click still records the hit row, which is -1 on the column header or empty
            // space. A middle click changes nothing.
            if (e.Button != System.Windows.Forms.MouseButtons.Right || dataGridView == null)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left && dataGridView != null)
                {
                    System.Windows.Forms.DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);
                    HitRowIndex = hit.RowIndex;
                }
                return;
            }

            //得到选中对象的数据源的属性
            System.Windows.Forms.DataGridView.HitTestInfo info = dataGridView.HitTest(e.X, e.Y);
            // The row is recorded even when it is -1, before the check below rejects it.
            HitRowIndex = info.RowIndex;
            // Clicking the header row or empty space shows no menu. HitColumnPropertyName then
            // keeps the value from the previous right-click.
            if (info.RowIndex < 0 || contextMenuStrip.Items == null)
            {
                return;
            }
            // A click on the row header gives column index -1, so the property name becomes null.
            HitColumnPropertyName = info.ColumnIndex >= 0 ? dataGridView.Columns[info.ColumnIndex].DataPropertyName : null;

            // Converts the mouse position to screen coordinates through the WPF control. The
            // values are cast to int because ContextMenuStrip.Show takes a System.Drawing.Point.
            Point point = this.PointToScreen(new Point(e.X, e.Y));
            // The menu layout depends only on how many items callers added through
            // ContextMenuItems. With four items, the first is hidden and the other three are
            // shown. With one item, it is hidden. With any other count, no menu appears.
            if (contextMenuStrip.Items.Count == 4)
            {
                this.contextMenuStrip.Items[0].Visible = false;
                this.contextMenuStrip.Items[1].Visible = true;
                this.contextMenuStrip.Items[2].Visible = true;
                this.contextMenuStrip.Items[3].Visible = true;
                this.contextMenuStrip.Show(new System.Drawing.Point((int)point.X, (int)point.Y));
            }
            else if (contextMenuStrip.Items.Count == 1)
            {
                this.contextMenuStrip.Items[0].Visible = false;
                this.contextMenuStrip.Show(new System.Drawing.Point((int)point.X, (int)point.Y));
            }
        }


        /// <summary>
        /// 表格编辑之前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grid_CellBeginEdit(object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            // Only text box cells whose value is a double or an int get the highlight and a stored
            // original value. Any other value, including null or a string, leaves the cell
            // unchanged.
            System.Windows.Forms.DataGridViewTextBoxCell cellOriginalStyle = InnerDataGrid[e.ColumnIndex, e.RowIndex] as System.Windows.Forms.DataGridViewTextBoxCell;
            if (cellOriginalStyle != null)
            {
                if (!(cellOriginalStyle.Value is double) && !(cellOriginalStyle.Value is int))
                {
                    return;
                }
                if (cellOriginalStyle.Style == null)
                {
                    return;
                }
                // This light green is the marker that grid_CellEndEdit looks for when it resets
                // the cell.
                cellOriginalStyle.Style.BackColor = System.Drawing.Color.FromArgb(0x99, 0xff, 0x99);
                //取得单元格双击时的原值
                if (cellOriginalStyle.Value is double)
                {
                    // The value is stored in cellOriginalValue, which the next cell edit
                    // overwrites.
                    cellOriginalValue = (double)cellOriginalStyle.Value;
                }
                else if (cellOriginalStyle.Value is int)
                {
                    // An int goes through its string form, for example 5 becomes "5" and then 5.0.
                    // An int's text has no decimal separator, so the current culture does not
                    // change the result.
                    cellOriginalValue = double.Parse(cellOriginalStyle.Value.ToString());
                }
            }
        }
        /// <summary>
        /// 表格编辑框显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InnerDataGrid_EditingControlShowing(object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
            System.Windows.Forms.DataGridViewTextBoxEditingControl editor;
            editor = e.Control as System.Windows.Forms.DataGridViewTextBoxEditingControl;
            // Only text box editors get the handlers; other editing controls, such as combo boxes,
            // are left untouched.
            if (editor != null)
            {
                // The handlers are added each time the grid raises EditingControlShowing for a
                // text editor.
                editor.TextChanged += new EventHandler(editor_TextChanged);
                editor.KeyDown += new System.Windows.Forms.KeyEventHandler(editor_KeyDown);
            }
        }

        /// <summary>
        /// 文本编辑按下键盘，并不处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void editor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // Leaving Handled false lets Enter go on to the grid's normal handling of the key.
                e.Handled = false;
            }
        }
        /// <summary>
        /// 文本编辑改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void editor_TextChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.DataGridViewTextBoxEditingControl valueEditor = sender as System.Windows.Forms.DataGridViewTextBoxEditingControl;
            if (valueEditor != null)
            {
                // An empty box or a lone minus sign is marked coral straight away. Typing "-3"
                // therefore shows coral after "-" and green after "3".
                if (valueEditor.Text == "" || valueEditor.Text == "-")
                {
                    valueEditor.BackColor = System.Drawing.Color.FromArgb(0xf0, 0x80, 0x80);
                    return;
                }
                double d = 0;
                // TryParse uses the current culture and accepts forms such as "1e5" or " 2.5 ".
                // Text such as "1.2.3" or "abc" falls to the else branch.
                if (double.TryParse(valueEditor.Text, out d))
                {

                }
                else
                {
                    valueEditor.BackColor = System.Drawing.Color.FromArgb(0xf0, 0x80, 0x80);
                    return;
                }
                // The parsed value is not used; only the colour shows that the text is valid. The
                // green matches the cell highlight set in grid_CellBeginEdit.
                valueEditor.BackColor = System.Drawing.Color.FromArgb(0x99, 0xff, 0x99);
            }
        }
    }
}
