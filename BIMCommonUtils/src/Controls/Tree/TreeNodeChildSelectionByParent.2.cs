/*
 * This node type's IsNodeSelected setter does what the base setter does: it stores the value,
 * stamps the current time, notifies for both properties, and assigns the value to every child that
 * GetChildrens returns.
 */
using System;

namespace BIMCommonUtils.Controls.Tree
{
	public class TreeNodeChildSelectionByParent : TreeNode
	{
		public TreeNodeChildSelectionByParent(ITreeNode parent) : base(parent)
		{
		}

		public override bool IsNodeSelected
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
	}
}
