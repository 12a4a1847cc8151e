/*
 * A WPF user control wraps a TreeView named treeView1 and adds its own multi-selection over
 * ITreeNode items. That selection is held in each node's IsNodeSelected flag, apart from the
 * node's IsSelected flag. The constructor loads the XAML and subscribes to SelectedItemChanged,
 * whose handler keeps setting IsSelected to false. Mouse-down clicks find the clicked node's
 * container and update the flags: a plain click toggles the node, Ctrl keeps other selections, and
 * Shift fills a range among siblings. The click then raises OnTreeItemSelected. SelectedNodes
 * gathers the flagged nodes from the roots, and UnselectAll clears the roots.
 */
using static ObfuscatorRuntime.BIMCommonUtilsHooks;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;

namespace BIMCommonUtils.Controls.Tree
{
    public partial class TreeControl
    {
        /// <summary>
        /// Holds the delegate that the constructor subscribes to treeView1.SelectedItemChanged.
        /// </summary>
        private RoutedPropertyChangedEventHandler<object>
            _botnetsTreeSelectedItemPropertyChangedEventHandler;

        /// <summary>
        /// The registered property names must match the CLR wrappers below so XAML bindings and
        /// styles can set them. Each brush default is built once, from system colors, when the type
        /// is initialized.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(TreeControl),
                                        new FrameworkPropertyMetadata());

        public static readonly DependencyProperty NodeSelectedForegroundTrueProperty =
            DependencyProperty.Register("NodeSelectedForegroundTrue", typeof(Brush), typeof(TreeControl),
                                        new FrameworkPropertyMetadata(new SolidColorBrush(SystemColors.HighlightColor)));

        public static readonly DependencyProperty NodeSelectedBackgroundTruePropery =
            DependencyProperty.Register("NodeSelectedBackgroundTrue", typeof(Brush), typeof(TreeControl),
                                        new FrameworkPropertyMetadata(new SolidColorBrush(SystemColors.HighlightTextColor)));

        public static readonly DependencyProperty NodeSelectedForegroundFalseProperty =
            DependencyProperty.Register("NodeSelectedForegroundFalse", typeof(Brush), typeof(TreeControl),
                                        new FrameworkPropertyMetadata(new SolidColorBrush(SystemColors.WindowTextColor)));

        public TreeControl()
        {
            Init(this);
            // The generated InitializeComponent returns at once when _contentLoaded is already
            // true. Setting it first means the LoadComponent call below is the one that loads the
            // XAML.
            _contentLoaded = true;

            var assemblyName = GetType().Assembly.GetName ();
            // For a type BIMCommonUtils.Controls.Tree.TreeControl in assembly BIMCommonUtils, this
            // gives "/Controls/Tree/TreeControl". The URI then becomes
            // "/BIMCommonUtils;v{version};component/Controls/Tree/TreeControl.xaml".
            string file = GetType().FullName.Replace(assemblyName.Name, null).Replace('.', '/');
            Application.LoadComponent(this,
                                      new Uri(String.Format ("/{0};v{1};component{2}.xaml",
                                                             assemblyName.Name,
                                                             assemblyName.Version,
                                                             file),
                                              UriKind.Relative));

            InitializeComponent();

            _botnetsTreeSelectedItemPropertyChangedEventHandler =
                MyTreeView_SelectedItemChanged;

            treeView1.SelectedItemChanged +=
                _botnetsTreeSelectedItemPropertyChangedEventHandler;
        }

        private bool IsControlPressed
        {
            // Only the left Ctrl key counts, and the right Ctrl key is ignored.
            get { return Keyboard.IsKeyDown (Key.LeftCtrl); }
        }

        private bool IsShiftPressed
        {
            // Only the left Shift key counts.
            get { return Keyboard.IsKeyDown (Key.LeftShift); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate) GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public Brush NodeSelectedForegroundTrue
        {
            get { return (Brush) GetValue(NodeSelectedForegroundTrueProperty); }
            set { SetValue(NodeSelectedForegroundTrueProperty, value); }
        }

        public Brush NodeSelectedBackgroundTrue
        {
            get { return (Brush) GetValue(NodeSelectedBackgroundTruePropery); }
            set { SetValue(NodeSelectedBackgroundTruePropery, value); }
        }

        public Brush NodeSelectedForegroundFalse
        {
            get { return (Brush) GetValue(NodeSelectedForegroundFalseProperty); }
            set { SetValue(NodeSelectedForegroundFalseProperty, value); }
        }

        protected void MyTreeView_SelectedItemChanged(object sender,
                                                      RoutedPropertyChangedEventArgs<object> e)
        {
            // The node's IsSelected is set back to false on every change. Visible selection is
            // therefore carried only by IsNodeSelected, which the mouse handler manages.
            var treeNode = treeView1.SelectedItem as ITreeNode;

            if (treeNode != null)
            {
                treeNode.IsSelected = false;
            }
        }

        public IEnumerable<ITreeNode> SelectedNodes
        {
            get
            {
                return GetSelectedNodes();
            }
        }

        /// <summary>
        /// Вызывается при выделении элементов дерева
        /// </summary>
        public event TreeItemSelected OnTreeItemSelected;

        private IEnumerable<ITreeNode> GetSelectedNodes()
        {
            // Each root's GetSelectedChilds appends into one shared list. Items that are not
            // ITreeNode are skipped, and an empty tree yields an empty list.
            var listSelectedNodes = new List<ITreeNode> ();
            foreach (var item in treeView1.Items)
            {
                var treeNode = item as ITreeNode;
                if (treeNode != null)
                {
                    treeNode.GetSelectedChilds(listSelectedNodes);
                }
            }
            return listSelectedNodes;
        }

        /// <summary>
        /// This public entry point lets outside code route its own mouse-down events into the
        /// selection logic.
        /// </summary>
        public void PreviewMouseDown (object sender, MouseButtonEventArgs e)
        {
            treeView1_PreviewMouseDown (sender, e);
        }

        protected void treeView1_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The sender is a TreeViewItem when the handler is attached to item containers.
            // Otherwise the handler walks up the visual tree from the element that was actually
            // hit.
            TreeViewItem containerInSender = sender as TreeViewItem;
            if (containerInSender == null)
            {
                var dependencyObject = e.OriginalSource as DependencyObject;
                containerInSender = dependencyObject as TreeViewItem;
                while (containerInSender == null && dependencyObject != null)
                {
                    try
                    {
                        // VisualTreeHelper.GetParent throws for objects that are not Visual or
                        // Visual3D, such as text content elements. The walk then stops and the
                        // click is ignored.
                        dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                        containerInSender = dependencyObject as TreeViewItem;
                    }
                    catch
                    {
                        break;
                    }
                }
            }

            if (containerInSender == null)
            {
                return;
            }

            //  Если элемент есть не является ITreeNode то выходим
            if (containerInSender.DataContext as ITreeNode == null)
            {
                return;
            }

            var treeItem = containerInSender.DataContext as ITreeNode;

            // This is the anchor set for Shift: the clicked node's selected children, or its
            // selected siblings if it has none. It is read before the Ctrl check below can clear
            // it. A leaf, whose GetChildrens is null, adds no children.
            var listNodes = new List<ITreeNode>();
            treeItem.GetSelectedChilds(listNodes);
            if (listNodes.Count == 0)
            {
                listNodes = ((ITreeNode) treeItem.Parent).GetChildrens.Where(c => c.IsNodeSelected).ToList();
            }

            //  Если контрол не нажат - то деселектим все
            if (!IsControlPressed)
            {
                // Only the root items are cleared here. The anchor list was captured beforehand,
                // so Shift can still use it.
                foreach (var item in treeView1.Items)
                {
                    var node = item as ITreeNode;
                    if (node != null)
                    {
                        node.IsNodeSelected = false;
                    }
                }
            }

            if (!IsShiftPressed)
            {
                // The click toggles the node. With Ctrl held, clicking a selected node deselects
                // it while other selections stay.
                treeItem.IsNodeSelected = !treeItem.IsNodeSelected;
            }
            else
            {
                //  При нажатии шифт выделяем все элементы которые есть в промежутке 
                //  между двумя мышками 
                ITreeNode lastNode = null;
                // The anchor is the most recently selected node in the list. If its nodes have
                // SelectionTime values 1, 4 and 2, the one with 4 is picked.
                var orderedNodes = listNodes.OrderBy(c => c.SelectionTime);
                if (orderedNodes.Count() > 0)
                {
                    lastNode = orderedNodes.Last();
                }

                // This restores the anchor nodes, which the clear above may have turned off when
                // Ctrl was not held.
                foreach (var node in listNodes)
                {
                    node.IsNodeSelected = true;
                }

                if (lastNode != null)
                {
                    var allChildList = ((ITreeNode) treeItem.Parent).GetChildrens.ToList();

                    int indexEnd = allChildList.IndexOf(lastNode);
                    int indexStart = allChildList.IndexOf(treeItem);

                    // The range runs between the anchor and the clicked node. With the anchor at
                    // index 2 and the click at 5, indexes 2 to 5 are set. With the anchor at 6 and
                    // the click at 3, indexes 3 to 5 are set, and index 6 is already set through
                    // listNodes. An anchor among the clicked node's own children is not in this
                    // list (index -1), so no range is set.
                    if (indexEnd >= 0 && indexEnd <= indexStart)
                    {
                        for (int i = indexEnd; i <= indexStart; i++)
                        {
                            allChildList [i].IsNodeSelected = true;
                        }
                    }
                    else
                    {
                        // Here the anchor lies after the click, for example the click at 1 and the
                        // anchor at 4. Indexes 1 to 3 are set, and 4 is already set through
                        // listNodes. An anchor index of -1 makes this loop run zero times.
                        for (int i = indexStart; i < indexEnd; i++)
                        {
                            allChildList [i].IsNodeSelected = true;
                        }
                    }
                }
            }

            // As in the SelectedItemChanged handler, IsSelected is set back to false so selection
            // stays carried by IsNodeSelected.
            treeItem.IsSelected = false;

            if (OnTreeItemSelected != null)
            {
                // The event fires on every handled click, including one that toggles the node off.
                // It passes the clicked node, not the whole selection.
                OnTreeItemSelected(treeItem);
            }
        }

        protected void treeControl_MouseLeftButtonDown (object sender, MouseButtonEventArgs e)
        {
            // A left click that reaches the control clears all root selections.
            UnselectAll ();
        }

        public void UnselectAll()
        {
            // Unlike GetSelectedNodes, each item is cast directly, so an item that is not
            // ITreeNode throws InvalidCastException. Only the top-level items are cleared here.
            foreach (ITreeNode treeItem in treeView1.Items.SourceCollection)
            {
                treeItem.IsNodeSelected = false;
            }
        }
    }
}
