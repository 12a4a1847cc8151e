/*
 * Describes a tree node with a parent link, two selection flags plus a selection timestamp, an
 * editable name, a settable child sequence, and a method that adds nodes to a caller-supplied
 * list.
 */
using System;
using System.Collections.Generic;

namespace BIMCommonUtils.Controls.Tree
{
    public delegate void TreeItemSelected(ITreeNode treeItem);

    public interface ITreeNode
    {
        ITreeNode Parent { get; }
        bool IsSelected { get; set; }
        string NodeName { get; set; }
        DateTime SelectionTime { get; set; }
        bool IsNodeSelected { get; set; }
        void GetSelectedChilds(List<ITreeNode> selectedNodes);
        IEnumerable<ITreeNode> GetChildrens { get; set; }
    }
}
