/*
 * Extension methods for a WPF TreeView that expand every branch or find and select a given item.
 * Both walk each level's Items and look up each item's TreeViewItem through the
 * ItemContainerGenerator, recursing into branches that have child items. When a branch's child
 * containers are not generated yet, a StatusChanged handler is attached and resumes the walk once
 * generation finishes, then detaches itself. Work can therefore go on after the public call
 * returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace CommonControls.TreeViewHelper {

    public static class TreeViewHelper {
        [MethodImpl( MethodImplOptions.NoInlining )]
        public static void ExpandAll ( this TreeView treeView ) {
            // The TreeView is the root ItemsControl, and the recursion starts from its top-level
            // items.
            ExpandAllSubContainers( treeView );
        }
        [MethodImpl( MethodImplOptions.NoInlining )]
        static void ExpandAllSubContainers ( ItemsControl e )
        {
            foreach ( object innerObject in e.Items )
            {
                // Items with no TreeViewItem container from ContainerFromItem are skipped, along
                // with their whole subtree.
                TreeViewItem currentContainer = e.ItemContainerGenerator.ContainerFromItem ( innerObject ) as TreeViewItem;
                if ( currentContainer != null && ( currentContainer.Items.Count > 0 ) )
                {
                    currentContainer.IsExpanded = true;
                    // Setting IsExpanded does not guarantee the children's containers already
                    // exist, so the recursion runs now only if they are generated.
                    if ( currentContainer.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated )
                    {
                        ExpandAllSubContainers ( currentContainer );
                    }
                    else
                    {
                        // eh is assigned null first so the lambda can refer to itself and
                        // unsubscribe; statuses other than ContainersGenerated leave it attached.
                        EventHandler eh = null;
                        eh = (sender, args) => {
                            if( currentContainer.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated ) {
                                ExpandAllSubContainers ( currentContainer );
                                currentContainer.ItemContainerGenerator.StatusChanged -= eh;
                            }
                        };
                        currentContainer.ItemContainerGenerator.StatusChanged += eh;
                    }
                }
            }
        }
        [MethodImpl( MethodImplOptions.NoInlining )]
        public static void SelectItem ( this TreeView treeView, object item ) {
            // The bool result is dropped because a match below an unexpanded branch may only be
            // selected later by a deferred handler.
            SelectSubContainer ( treeView, item );
        }
        [MethodImpl( MethodImplOptions.NoInlining )]
        static bool SelectSubContainer ( ItemsControl e, object x )
        {
            // The whole level is checked before any descent, so a match at a shallower depth wins
            // over one deeper down. Because both values are typed object, == compares references,
            // so an equal but distinct object does not match.
            foreach ( object y in e.Items )
            {
                TreeViewItem tvItem = e.ItemContainerGenerator.ContainerFromItem ( y ) as TreeViewItem;
                if ( y == x && tvItem != null )
                {
                    tvItem.IsSelected = true;
                    tvItem.BringIntoView ();
                    tvItem.Focus ();
                    return true;
                }
            }
            foreach ( object obj in e.Items )
            {
                TreeViewItem currentContainer = e.ItemContainerGenerator.ContainerFromItem ( obj ) as TreeViewItem;
                if ( currentContainer != null && currentContainer.Items.Count > 0 )
                {
                    // The expansion state is saved so a branch opened only for the search can be
                    // restored when x is not under it and no deeper level is still pending.
                    bool isExpanded = currentContainer.IsExpanded;
                    // Expanding is what makes the branch generate its child containers.
                    currentContainer.IsExpanded = true;
                    if ( currentContainer.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated )
                    {
                        EventHandler eh = null;
                        eh = delegate( object sender, EventArgs args ) {
                            if ( currentContainer.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated ) {
                                // When the deferred search misses and no deeper level is still pending,
                                // the branch is collapsed even if it was expanded before.
                                if ( !SelectSubContainer( currentContainer, x ) && !HasPendingLevel( currentContainer ) ) {
                                    currentContainer.IsExpanded = false;
                                }
                                currentContainer.ItemContainerGenerator.StatusChanged -= eh;
                            }
                        };
                        currentContainer.ItemContainerGenerator.StatusChanged += eh;
                    }
                    else
                    {
                        // On a hit the branch stays expanded, so the selected item's ancestors
                        // remain open.
                        if ( SelectSubContainer( currentContainer, x ) ) {
                            return true;
                        }
                        // A branch with a deeper level still waiting for containers stays
                        // expanded.
                        if ( !HasPendingLevel( currentContainer ) ) {
                            currentContainer.IsExpanded = isExpanded;
                        }
                    }
                }
            }
            // False is also returned when the search is still pending in a handler.
            return false;
        }
        /// <summary>
        /// Reports whether any expanded branch with children under e, at any depth, still lacks
        /// generated containers. Collapsed branches are not searched.
        /// </summary>
        static bool HasPendingLevel ( ItemsControl e )
        {
            foreach ( object obj in e.Items )
            {
                TreeViewItem c = e.ItemContainerGenerator.ContainerFromItem ( obj ) as TreeViewItem;
                if ( c != null && c.IsExpanded && c.Items.Count > 0 &&
                     ( c.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated || HasPendingLevel( c ) ) )
                {
                    return true;
                }
            }
            return false;
        }
    }
}
