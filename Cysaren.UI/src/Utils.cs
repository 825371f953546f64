/*
 * Static helpers for WPF code: a design-time check, scaled system scrollbar sizes, and a
 * depth-first search of the visual tree for the first child of a given type that passes a filter.
 * The one-argument FindVisualChild forwards with a filter that accepts everything.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using wForms = System.Windows.Forms;

namespace Cysaren.UI
{

    /// <summary> 
    /// Utility functions to ease support of WPF elements and forms.
    /// </summary> 
    public static class Utils
    {

        /// <summary>
        /// Checks if the application is in the design mode - i.e. called during the development.
        /// </summary>
        /// <returns> 
        /// True if in the design mode.
        /// </returns> 
        public static bool IsInDesignMode()
        {
            // A fresh DependencyObject has no parent or local value, so this reads the attached
            // property's default value for the current process.
            DependencyObject obj = new DependencyObject();
            return DesignerProperties.GetIsInDesignMode(obj);
        }

        /// <summary>
        /// Width of the system scrollbar set in the windows properties.
        /// </summary>
        /// <returns> 
        /// Returns width in double.
        /// </returns>
        public static double SystemVerticalScrollbarWidth
        {
            get
            {
                // Scales the system value by 0.8; for example, a 17-pixel scrollbar gives 13.6.
                return wForms.SystemInformation.VerticalScrollBarWidth * 0.8;
            }
        }

        /// <summary>
        /// Height of the system scrollbar set in the windows properties.
        /// </summary>
        /// <returns> 
        /// Returns height in double.
        /// </returns>
        public static double SystemHorizontalScrollbarHeight
        {
            get
            {
                // Same 0.8 scaling as the width; a 17-pixel height gives 13.6.
                return wForms.SystemInformation.HorizontalScrollBarHeight * 0.8;
            }
        }

        /// <summary> 
        /// Searches for a Visual Child.
        /// </summary> 
        /// <returns> 
        /// Returns dependency object of type T.
        /// </returns> 
        public static T FindVisualChild<T>(
                            this DependencyObject pDependencyObject
                            )
                            where T : DependencyObject
        {
            // A filter that always returns true makes the first child of type T win.
            return FindVisualChild<T>(
                pDependencyObject,
                pFilter: p => true);
        }

        /// <summary>
        /// Searches for a Visual Child.
        /// You can use a filter to narrow down your search.
        /// </summary>
        /// <param name="pDependencyObject">
        /// The parent depenency object to search.
        /// </param>
        /// <param name="pFilter">
        /// Returns true only when object T satisfies the filter condition.
        /// </param>
        /// <returns>
        /// The matched, first instance of a type T satisfying the filter condition.
        /// </returns>
        /// <example>
        /// Find a grid within a window
        /// FindVisualChild&lt;Grid&gt;(window, child => child.Name == "GridName")
        /// </example>
        public static T FindVisualChild<T>(
                            this DependencyObject pDependencyObject,
                            Predicate<T> pFilter
                            )
                            where T : DependencyObject
        {
            // A null parent yields null rather than throwing.
            if (pDependencyObject != null)
            {
                for (int i = 0;
                     i < VisualTreeHelper.GetChildrenCount(pDependencyObject);
                     i++)
                {
                    DependencyObject childComposite =
                        VisualTreeHelper.GetChild(pDependencyObject, i);
                    T childObject = childComposite as T;
                    // A child of type T that fails the filter is still searched below, and a
                    // matching child ends the search without looking into its own children.
                    if (childObject != null && pFilter(childObject))
                    {
                        return childObject;
                    }
                    else
                    {
                        // Recursing before moving to the next sibling makes the search
                        // depth-first, so a deep match in the first child beats a direct match in
                        // a later child. Example: Window, then Border, then Grid "A", then Grid
                        // "GridName" is found by descending through Border and Grid "A".
                        T foundChild = FindVisualChild<T>(childComposite, pFilter);
                        if (foundChild != null)
                            return foundChild;
                    }
                }
            }
            return null;
        }
    }
}
