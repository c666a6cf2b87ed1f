/*
 * Searches a WPF visual tree with VisualTreeHelper. The helpers look down for the first element of
 * a type, optionally with a given name, collect every match by name, collect all descendants of a
 * type, or walk upward to the enclosing Window. All downward searches are depth-first and visit
 * children in index order.
 */
using System.Windows;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Animation;



namespace LorroTra.X
{
    public static class UI
    {
        /// <summary>
        /// Returns the first T in depth-first order, or null. A child that is not a T is searched
        /// recursively, but a T whose name does not match is skipped without searching inside it. A
        /// null or empty childName accepts the first T found, so a Button inside a Border is found,
        /// while a Button nested inside another Button is not.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null) return null;

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                T childType = child as T;
                if (childType == null)
                {
                    foundChild = FindChild<T>(child, childName);
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;

                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }

        /// <summary>
        /// Appends to the caller's list rather than creating one, so the list must be non-null. It
        /// also descends into matching elements, which lets nested elements that share the name all
        /// be added.
        /// </summary>
        public static void FindChildGroup<T>(DependencyObject parent, string childName, ref List<T> list) where T : DependencyObject
        {
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                T childType = child as T;
                if ((childType) == null)
                {
                    FindChildGroup<T>(child, childName, ref list);
                }
                else
                {
                    FrameworkElement frameworkElement = childType as FrameworkElement;
                    if (frameworkElement.Name == childName)
                    {
                        list.Add(childType);
                    }
                    FindChildGroup<T>(child, childName, ref list);
                }
            }
        }

        /// <summary>
        /// Checks each child before its subtree, so the nearest T along the first branch that
        /// contains one wins. It returns null when depObj is null or no T exists.
        /// </summary>
        public static T FindChildOfType<T>(this DependencyObject depObj)
           where T : DependencyObject
        {
            if (depObj == null) return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                var result = (child as T) ?? FindChildOfType<T>(child);
                if (result != null) return result;
            }
            return null;
        }

        /// <summary>
        /// A lazy iterator that yields the tree in pre-order. It includes T elements nested inside
        /// other T elements, and enumeration starts only when the caller iterates.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                    if (child != null && (child is T))
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }


        /// <summary>
        /// Builds a new list at each level and merges the results upward. An element with no
        /// children returns an empty list, and the starting element itself is never included.
        /// </summary>
        public static List<T> GetDescendants<T>(this DependencyObject parent) where T : UIElement
        {
            List<T> results = new List<T>();
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            if (childrenCount > 0)
            {
                for (int i = 0; i < childrenCount; i++)
                {
                    var child = (UIElement)VisualTreeHelper.GetChild(parent, i);
                    if (child is T)
                    {
                        results.Add((T)child);
                    }
                    results.AddRange(child.GetDescendants<T>());
                }
                return results;
            }
            else
            {
                return new List<T>();
            }
        }

        public static Window GetParentWindow(DependencyObject child)
        {
            var parentObject = VisualTreeHelper.GetParent(child);
            if (parentObject == null) return null;
            // The starting element is not itself tested; the walk goes up one parent at a time and
            // returns null on reaching a root that is not a Window.
            return (parentObject as Window) ?? GetParentWindow(parentObject);
        }

    }
}
