using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dashboard.Helpers
{
    public static class UIHelper
    {
        /// <summary>
        /// Checks only ancestors, never the child itself, and returns null once the visual root is
        /// passed.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            // Get the parent of the child
            var parentObject = VisualTreeHelper.GetParent(child);

            // If we can't find a parent, return the default value.
            if (parentObject == null) return null;

            // Is the parent of the value we're looking for?
            var parent = parentObject as T;
            if (parent != null) return parent;

            // Unable to find the correct parent yet, check the next parent up.
            return FindVisualParent<T>(parentObject);
        }

        /// <summary>
        /// Find the children of the UI element.
        /// </summary>
        /// <typeparam name="T">Type to find.</typeparam>
        /// <param name="depObj">Dependency object to search.</param>
        /// <returns>All descendants of the specific type.</returns>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) yield break;

            // Depth-first: a match is yielded before its own descendants, and matches nested
            // inside matches are returned too.
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);
                if (child != null && child is T)
                {
                    yield return (T)child;
                }

                foreach (var childOfChild in FindVisualChildren<T>(child))
                {
                    yield return childOfChild;
                }
            }
        }

        /// <summary>
        /// Finds the nearest logical parent of the specified type.
        /// </summary>
        private static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            // Walks the logical tree, not the visual tree, and returns null when no ancestor
            // matches.
            if (child == null) return null;
            var parent = LogicalTreeHelper.GetParent(child);
            return (parent as T) ?? FindParent<T>(parent);
        }

        /// <summary>
        /// Moves a UI element from one child to another.
        /// </summary>
        /// <param name="child">The child to be moved.</param>
        /// <param name="newParent">The new parent.</param>
        public static void MoveControl(UIElement child, UIElement newParent)
        {
            // Only a logical parent is found, so an element hosted only visually is not detached
            // here.
            var currentParent = FindParent<FrameworkElement>(child);

            // An element already held by the new parent stays where it is.
            if (currentParent == newParent as FrameworkElement)
            {
                return;
            }

            // A WPF element can have only one logical parent, so it must be removed from the old
            // one before ReattachControl adds it.
            if (currentParent != newParent as FrameworkElement)
            {
                var panel = currentParent as Panel;
                if (panel != null)
                {
                    panel.Children.Remove(child);
                }

                var contentControl = currentParent as ContentControl;
                if (contentControl != null)
                {
                    contentControl.Content = null;
                }

                var decorator = currentParent as Decorator;
                if (decorator != null)
                {
                    decorator.Child = null;
                }
            }

            ReattachControl(child, newParent);
        }

        /// <summary>
        /// Attaches a UI element to a new parent.
        /// </summary>
        /// <param name="child">The chile to be moved.</param>
        /// <param name="parent">The new parent.</param>
        private static void ReattachControl(UIElement child, UIElement parent)
        {
            // A parent that is not a Panel, ContentControl or Decorator leaves the child
            // unattached.
            var panel = parent as Panel;
            if (panel != null)
            {
                panel.Children.Add(child);
            }

            var contentControl = parent as ContentControl;
            if (contentControl != null)
            {
                contentControl.Content = child;
            }

            var decorator = parent as Decorator;
            if (decorator != null)
            {
                decorator.Child = child;
            }
        }

        /// <summary>
        /// Gets the current data context from a <see cref="ListView"/> control.
        /// </summary>
        /// <param name="source">The <see cref="ListView"/> control.</param>
        /// <param name="point">The current point on the control.</param> 
        /// <returns>The current data context.</returns>
        public static object GetDataFromListBox(ListView source, Point point)
        {
            // The point is relative to source, not to the window.
            var element = source.InputHitTest(point) as UIElement;

            if (element != null)
            {
                // A press on a Button or TextBlock yields null, so no drag starts there.
                if (element is Button)
                    //Don't drag if mouse event happened within a button
                    return null;
                if (element is TextBlock)
                    //Don't drag if event happened within a text block
                    return null;

                object data = DependencyProperty.UnsetValue;

                // Climbs from the hit element until it reaches an item container; reaching the
                // ListView itself means the point is outside any item.
                while (data == DependencyProperty.UnsetValue)
                {
                    data = source.ItemContainerGenerator.ItemFromContainer(element);

                    if (data == DependencyProperty.UnsetValue)
                    {
                        element = VisualTreeHelper.GetParent(element) as UIElement;
                    }

                    if (element == source)
                        return null;

                    // A Button anywhere between the hit element and the item container also
                    // cancels the drag.
                    if (element is Button)
                        //Don't drag if mouse event happened within a button
                        return null;
                }

                if (data != DependencyProperty.UnsetValue)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the DPI-safe location based on the current DPI of the
        /// operating system.
        /// </summary>
        /// <param name="location">The absolute location on the form.</param>
        /// <returns>A location that is safe for DPI.</returns>
        public static Point GetDpiSafeLocation(Point location)
        {
            // Get the Visual Source.
            var visualSource = PresentationSource.FromVisual(Application.Current.MainWindow);

            // Without a presentation source, such as before the main window is shown, the location
            // is returned unscaled.
            if (visualSource != null)
            {
                // The compose target can tell us what the Dpi changes have been.
                // At 96 dpi there is no change and the numbers are 96.
                // At 120 dpi they are 120.
                var dpiW = 96.0 * visualSource.CompositionTarget.TransformToDevice.M11;
                // At 120 dpi, M11 is 1.25, so dpiW is 120 and an X of 240 becomes 240 * 96 / 120 =
                // 192.
                var dpiH = 96.0 * visualSource.CompositionTarget.TransformToDevice.M22;

                // 96 is the dpi that the SGUI is designed for 
                return new Point((location.X * 96.0) / dpiW, (location.Y * 96.0) / dpiH);
            }

            return location;
        }
    }
}
