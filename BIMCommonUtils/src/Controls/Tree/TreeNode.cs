/*
 * Provides a base tree node that raises property-change notifications and tracks a selection flag
 * along with the time that flag was last set. Setting IsNodeSelected stamps SelectionTime with the
 * current local time, notifies listeners, and then assigns the same value to each child from
 * GetChildrens. The selection therefore cascades down through any descendants whose own setters do
 * the same. GetSelectedChilds reads that flag back to collect the selected direct children into a
 * list the caller supplies. The base class reports no children and an empty name, and subclasses
 * supply these by overriding GetChildrens and NodeName.
 */
namespace BIMCommonUtils.Controls.Tree
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class TreeNode : INotifyPropertyChanged, ITreeNode
    {
        /// <summary>
        /// Holds the parent passed to the constructor; Parent exposes it and nothing here reassigns
        /// it afterwards.
        /// </summary>
        private ITreeNode mNode;

        protected bool _isSelected;
        protected DateTime _selectionTime;
        protected bool _isNodeSelected;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode(ITreeNode parent)
        {
            this.mNode = parent;
        }

        public ITreeNode Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.mNode;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(string info)
        {
            // Copies the delegate to a local before the null check, so a handler removed between
            // the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        public virtual IEnumerable<ITreeNode> GetChildrens
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Null marks a leaf, and both GetSelectedChilds and the IsNodeSelected setter
                // check for null before enumerating.
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool IsSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isSelected;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isSelected = false;
                this.NotifyPropertyChanged("IsSelected");
            }
        }

        public virtual string NodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return string.Empty;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetSelectedChilds(List<ITreeNode> selectedNodes)
        {
            if (this.GetChildrens != null)
            {
                // Only direct children are inspected, not grandchildren; the list is appended to
                // rather than cleared, so repeated calls with the same list accumulate duplicates.
                selectedNodes.AddRange(this.GetChildrens.Where(node => node.IsNodeSelected));
            }
        }

        public DateTime SelectionTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._selectionTime;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._selectionTime = value;
            }
        }

        public virtual bool IsNodeSelected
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

                // Each child's setter can run its own cascade, so the recursion continues until it
                // reaches nodes whose GetChildrens is null.
                foreach (ITreeNode child in this.GetChildrens)
                {
                    child.IsNodeSelected = value;
                }
            }
        }
    }
}
