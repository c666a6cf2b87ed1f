/*
 * Removes a TreeViewItem from a WPF TreeView wherever it sits, by scanning the top-level items and
 * recursing into each item's children. RemoveItem takes the item to remove, while
 * RemoveSelectedItem uses the current selection when it is a TreeViewItem.
 */
using System.Windows.Controls;

namespace LorroTra
{
    public static class TreeViewExtensions
    {
        public static void RemoveItem(this TreeView tree, TreeViewItem tv_item)
        {
            if (tv_item == null) return;

            foreach (TreeViewItem item in tree.Items)
            {
                // Comparison is by reference. The loop stops right after a removal because the
                // Items collection it enumerates has just changed.
                if (item == tv_item)
                {
                    tree.Items.Remove(item);
                    break;
                }
                RemoveChildItem(item, tv_item);
            }
        }
        public static void RemoveSelectedItem(this TreeView tree)
        {
            // A selection that is not a TreeViewItem, or no selection, removes nothing.
            if (tree.SelectedItem is TreeViewItem)
            {
                TreeViewItem tv_item = (TreeViewItem)tree.SelectedItem;

                foreach (TreeViewItem item in tree.Items)
                {
                    if (item == tv_item)
                    {
                        tree.Items.Remove(item);
                        break;
                    }
                    RemoveChildItem(item, tv_item);
                }
            }
        }
        /// <summary>
        /// Depth-first search of one subtree; at each level the first match is removed and that
        /// level's loop ends, but later siblings of an ancestor are still searched.
        /// </summary>
        private static void RemoveChildItem(TreeViewItem parent, object data)
        {
            foreach (TreeViewItem item in parent.Items)
            {
                if (item == data)
                {
                    parent.Items.Remove(item);
                    break;
                }
                RemoveChildItem(item, data);
            }
        }
    }
}
