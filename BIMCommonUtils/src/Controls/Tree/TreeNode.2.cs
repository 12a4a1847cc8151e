/*
 * Models a tree node for bound views that raises property-change notifications. Setting
 * IsNodeSelected stamps the time, notifies for both properties, and pushes the value down to each
 * child. Children come from the virtual GetChildrens, which returns null here, so a plain node has
 * no children unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BIMCommonUtils.Controls.Tree
{
	public class TreeNode : INotifyPropertyChanged, ITreeNode
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void NotifyPropertyChanged(string info)
		{
			// Copying the handler to a local means an unsubscribe between the check and the call
			// cannot lead to invoking null.
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		public ITreeNode Parent
		{
			get
			{
				return this._parent;
			}
		}

		public virtual IEnumerable<ITreeNode> GetChildrens
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public bool IsSelected
		{
			get
			{
				return this._isSelected;
			}
			set
			{
				this._isSelected = false;
				this.NotifyPropertyChanged("IsSelected");
			}
		}

		public virtual string NodeName
		{
			get
			{
				return "None";
			}
			set
			{
			}
		}

		/// <summary>
		/// Appends only the direct children whose IsNodeSelected is true to the caller's list;
		/// grandchildren are not visited and duplicates are not filtered.
		/// </summary>
		public void GetSelectedChilds(List<ITreeNode> selectedNodes)
		{
			bool flag = this.GetChildrens != null;
			if (flag)
			{
				List<ITreeNode> selectedNodes2 = selectedNodes;
				IEnumerable<ITreeNode> getChildrens = this.GetChildrens;
				selectedNodes2.AddRange(Enumerable.Where<ITreeNode>(getChildrens, (ITreeNode c) => c.IsNodeSelected));
			}
		}

		public DateTime SelectionTime
		{
			get
			{
				return this._selectionTime;
			}
			set
			{
				this._selectionTime = value;
			}
		}

		public virtual bool IsNodeSelected
		{
			get
			{
				return this._isNodeSelected;
			}
			set
			{
				this._isNodeSelected = value;
				this._selectionTime = DateTime.Now;
				this.NotifyPropertyChanged("IsNodeSelected");
				this.NotifyPropertyChanged("SelectionTime");
				// Each child's setter runs this same cascade, so one assignment reaches the whole
				// subtree below.
				bool flag2 = this.GetChildrens != null;
				if (flag2)
				{
					foreach (ITreeNode treeNode in this.GetChildrens)
					{
						treeNode.IsNodeSelected = value;
					}
				}
			}
		}

		public TreeNode(ITreeNode parentNode)
		{
			this._parent = parentNode;
		}

		protected bool _isSelected;

		private ITreeNode _parent;

		protected DateTime _selectionTime;

		protected bool _isNodeSelected;
	}
}
