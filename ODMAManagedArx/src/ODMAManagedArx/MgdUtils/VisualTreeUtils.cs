/*
 * Extension helpers search a WPF visual tree through VisualTreeHelper, downward for descendants of
 * a type or upward for an ancestor. GetControlChild and the list-returning
 * GetVisualChildCollection both fill a new list via the recursive overload, which visits children
 * depth-first in index order. GetChildOfType stops at the first match in that same order, while
 * FindParent climbs parents until one matches or the top is passed. No state is kept between
 * calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace ODMAManagedArx.MgdUtils
{
    public static class VisualTreeUtils
    {
        /// <summary>
        /// Collects every T beneath parent, then returns the first in depth-first order whose Uid
        /// equals uid, or null when none does; the whole subtree is walked even when an early
        /// element matches.
        /// </summary>
        public static T GetControlChild<T>(this DependencyObject parent, string uid) where T : FrameworkElement
        {
            var childControls = new List<T>();
            parent.GetVisualChildCollection<T>(childControls);
            return childControls.FirstOrDefault(itm => itm.Uid == uid);
        }

        public static List<T> GetVisualChildCollection<T>(this DependencyObject parent) where T : Visual
        {
            var visualCollection = new List<T>();
            parent.GetVisualChildCollection(visualCollection);
            return visualCollection;
        }

        public static void GetVisualChildCollection<T>(this DependencyObject parent, List<T> visualCollection) where T : Visual
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // A matching element is added before its own children are searched, so a T nested
                // inside another T is found too.
                if (child is T)
                {
                    visualCollection.Add(child as T);
                }
                if (child != null)
                {
                    GetVisualChildCollection(child, visualCollection);
                }
            }
        }

        /// <summary>
        /// Returns the first T found depth-first, checking a child itself before its descendants
        /// and only then moving to the next sibling; a null start or no match gives null.
        /// </summary>
        public static T GetChildOfType<T>(this DependencyObject depObj)
           where T : DependencyObject
        {
            if (depObj == null) return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                var result = (child as T) ?? GetChildOfType<T>(child);
                if (result != null) return result;
            }
            return null;
        }

        /// <summary>
        /// Starts from the parent, so child itself is never returned even when it is a T; returns
        /// null once GetParent yields null at the top.
        /// </summary>
        public static T FindParent<T>(DependencyObject child)
           where T : DependencyObject
        {
            //get parent item
            var parentObject = VisualTreeHelper.GetParent(child);

            //we've reached the end of the tree
            if (parentObject == null) return null;

            //check if the parent matches the type we're looking for
            var parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }
            else
            {
                //use recursion to proceed with next level
                return FindParent<T>(parentObject);
            }
        }
    }
}
