/*
 * Defines a tree node subclass whose IsNodeSelected override repeats the base behaviour. It stores
 * the value, stamps SelectionTime, notifies listeners, and then assigns the same value to each
 * child, so a parent's selection state is pushed down to its descendants.
 */
namespace BIMCommonUtils.Controls.Tree
{
    using System;
    using System.Runtime.CompilerServices;

    public class TreeNodeChildSelectionByParent : TreeNode
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNodeChildSelectionByParent(ITreeNode parent) : base(parent)
        {
        }

        public override bool IsNodeSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isNodeSelected;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isNodeSelected = value;
                this.SelectionTime = DateTime.Now;
                this.NotifyPropertyChanged("IsNodeSelected");
                this.NotifyPropertyChanged("IsNodeSelected");
                if (this.GetChildrens == null)
                {
                    return;
                }

                // Every child takes the parent's value, overwriting whatever selection it held
                // before.
                foreach (ITreeNode child in this.GetChildrens)
                {
                    child.IsNodeSelected = value;
                }
            }
        }
    }

}
