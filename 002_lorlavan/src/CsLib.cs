using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

namespace lorlavan.src
{
    public static class CsLib
    {
        public static void Assert(bool condition)
        {
            Debug.Assert(condition);
        }

        /// <summary>
        /// First element of the given type on the way up from start (start included): the visual
        /// tree, and the logical tree where the visual one ends. Null when there is none.
        /// </summary>
        public static object FindItemOnPath(DependencyObject start, Type type)
        {
            for (DependencyObject item = start; item != null; item = (item is Visual ? VisualTreeHelper.GetParent(item) : null) ?? LogicalTreeHelper.GetParent(item))
            {
                if (type.IsInstanceOfType(item))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
