// Stand-in for DevExpress.Xpf.Core.Native.LayoutHelper: finds an element in a visual tree.
using System;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        public static FrameworkElement FindElement(FrameworkElement treeRoot, Func<FrameworkElement, bool> predicate)
        {
            return Find(treeRoot, predicate);
        }

        private static FrameworkElement Find(DependencyObject node, Func<FrameworkElement, bool> predicate)
        {
            if (node == null)
                return null;
            FrameworkElement element = node as FrameworkElement;
            if (element != null && predicate(element))
                return element;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
            {
                FrameworkElement found = Find(VisualTreeHelper.GetChild(node, i), predicate);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
