/*
 * Adds multi-selection on top of a WPF TreeView by keeping selection in each ITreeNode's
 * IsNodeSelected flag rather than in the TreeView's single SelectedItem. A preview mouse-down
 * finds the clicked TreeViewItem, then toggles its node, adds to the selection with Ctrl, or
 * selects a sibling range with Shift. It then clears the node's IsSelected and raises
 * OnTreeItemSelected. SelectedNodes collects the flagged nodes by asking each root node to append
 * its selected descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BIMCommonUtils.Controls.Tree
{
    public partial class TreeControl : UserControl
    {
        private RoutedPropertyChangedEventHandler<object> treeControl_SelectedItemChanged;

        /// <summary>
        /// Only the left Ctrl key is checked, so holding right Ctrl counts as not held;
        /// IsShiftPressed below checks only left Shift in the same way.
        /// </summary>
        private bool IsCtrlKeyDown
        {
            get
            {
                return Keyboard.IsKeyDown(Key.LeftCtrl);
            }
        }

        private bool IsShiftPressed
        {
            get
            {
                return Keyboard.IsKeyDown(Key.LeftShift);
            }
        }

        /// <summary>
        /// Resets IsSelected on the item the TreeView reports as selected; an item that is not an
        /// ITreeNode is left alone.
        /// </summary>
        protected void MyTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var selectedNode = this.treeView1.SelectedItem as ITreeNode;

            if (selectedNode != null) selectedNode.IsSelected = false;
        }

        /// <summary>
        /// Rebuilt on every read, so each access walks the whole tree again.
        /// </summary>
        public IEnumerable<ITreeNode> SelectedNodes
        {
            get
            {
                return GetItems();
            }
        }

        public event TreeItemSelected OnTreeItemSelected;

        /// <summary>
        /// Each root's GetSelectedChilds appends into the one shared list, so the result follows
        /// root order.
        /// </summary>
        private IEnumerable<ITreeNode> GetItems()
        {

            var res = new List<ITreeNode>();

            foreach (var item in this.treeView1.Items)
            {
                var node = item as ITreeNode;

                if (node != null)
                {
                    node.GetSelectedChilds(res);
                }
           
            }

            return res;

        }


        /// <summary>
        /// Public entry that forwards to the protected handler, so outside code can route
        /// mouse-down events to it.
        /// </summary>
        public void PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
              treeView1_PreviewMouseDown(sender, e);
        }

        protected void treeView1_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A TreeViewItem sender is used directly; otherwise the code walks up visual parents
            // from the original source until it reaches a TreeViewItem or runs out of parents.
            TreeViewItem treeViewItem = sender as TreeViewItem;

            if (treeViewItem == null)
            {
                var source = e.OriginalSource as DependencyObject;

                treeViewItem = source as TreeViewItem;

                while (treeViewItem == null && source != null)
                {
                    try
                    {
                        source = VisualTreeHelper.GetParent(source);
                        treeViewItem = source as TreeViewItem;
                    }
                    catch
                    {
                    }
                }
            }

            // Clicks outside any item, or on items whose DataContext is not an ITreeNode, change
            // nothing.
            if (treeViewItem == null || !(treeViewItem.DataContext is ITreeNode))
            {
                return;
            }

            var current = treeViewItem.DataContext as ITreeNode;

            List<ITreeNode> models = new List<ITreeNode>();

            // A leaf, whose GetChildrens is null, adds no children.
            current.GetSelectedChilds(models);

            // With no selected descendants, the selected siblings under the same parent become the
            // candidates for the Shift anchor.
            if (models.Count == 0)
            {
                models = current.Parent.GetChildrens.Where(c => c.IsNodeSelected == true).ToList();
            }

            // Only top-level items are set to false here.
            if (!this.IsCtrlKeyDown)
            {
                foreach (var item in this.treeView1.Items)
                {
                    var node = item as ITreeNode;

                    if (node != null)
                    {
                        node.IsNodeSelected = false;
                    }
                }
            }

            if (!this.IsShiftPressed)
            {
                // A plain or Ctrl click toggles the clicked node.
                current.IsNodeSelected = !current.IsNodeSelected;
            }
            else
            {
                ITreeNode lastSelModel = null;

                // The anchor is the candidate with the latest SelectionTime.
                var ordered = models.OrderBy(c => c.SelectionTime);

                if (ordered.Count() > 0)
                {
                    lastSelModel = ordered.Last();
                }

                // Candidates are marked selected again, which restores any that the non-Ctrl clear
                // above reset.
                foreach (var item in models)
                {
                    item.IsNodeSelected = true;
                }

                if (lastSelModel != null)
                {
                    // Both indices are positions in the parent's child list.
                    var allElems = (current.Parent.GetChildrens).ToList();

                    var indFirst = allElems.IndexOf(lastSelModel);
                    var indLast = allElems.IndexOf(current);

                    // Anchor at index 2 and click at 5 selects 2 to 5. Anchor at 5 and click at 2
                    // selects 2 to 4, with the anchor already set above. An anchor among the
                    // clicked node's own children is not in this list (index -1), so no range is set.
                    if (indFirst >= 0 && indFirst <= indLast)
                    {
                        for (int n1 = indFirst; n1 <= indLast; n1++)
                        {
                            allElems[n1].IsNodeSelected = true;
                        }
                    }
                    else
                    {
                        for (int n1 = indLast; n1 < indFirst; n1++)
                        {
                            allElems[n1].IsNodeSelected = true;
                        }
                    }
                }
            }

            // Runs on every handled click, whether or not Shift was held.
            current.IsSelected = false;

            // Raised once per handled click with the clicked node, whatever its new state.
            if (OnTreeItemSelected != null)
            {
                OnTreeItemSelected(current);
            }

        }






        /// <summary>
        /// A left-button press on the control clears the selection on the roots.
        /// </summary>
        protected void treeControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.UnselectAll();
        }


        public void UnselectAll()
        {
            // Each source item is cast to ITreeNode by the foreach, so an item of any other type
            // throws an InvalidCastException.
            foreach (ITreeNode t in this.treeView1.Items.SourceCollection)
            {
                t.IsNodeSelected = false;
            }
        }



    }
}
