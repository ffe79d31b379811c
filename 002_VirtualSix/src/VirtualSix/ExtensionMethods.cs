/*
 * Provides two kinds of extension helpers: a walk up the WPF visual tree that returns the nearest
 * ancestor of a requested type, and parity tests on unsigned integers.
 */
using System.Windows;
using System.Windows.Media;

namespace VirtualSix
{
    /// <summary>
    /// A set of extension methods
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Find the visual parent of the supplied dependency object
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject obj)
            where T : DependencyObject
        {
            // The search starts at the parent, so obj itself is never returned even when it is
            // already a T.
            DependencyObject parent = VisualTreeHelper.GetParent(obj);

            while (parent != null)
            {
                T result = parent as T;
                if (result != null)
                    return result;

                parent = VisualTreeHelper.GetParent(parent);
            }

            // Reached the root without finding a T.
            return null;
        }
        public static bool IsEven(this uint value)
        {
            // For example, 7 % 2 is 1, so 7 is reported as odd.
            if (value % 2 != 0)
            {
                return false;
            }
            return true;
        }

        public static bool IsOdd(this uint value)
        {
            if (value % 2 != 0)
            {
                return true;
            }
            return false;
        }
    }
}
