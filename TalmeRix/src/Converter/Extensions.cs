/*
 * Helpers that walk the WPF visual tree. They go up to the nearest ancestor of a given type, or
 * down depth-first to gather descendants of a type, with an optional filter. The public overloads
 * all feed one recursive method that fills a single shared result list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Markup;

namespace TalmeRix
{
    public static class VisualExtensions
    {
        public static T FindParentOfType<T>(this FrameworkElement element)
        {
            // The search starts at the parent, so the element itself is never returned. It also
            // stops at the first parent that is not a FrameworkElement.
            var current = VisualTreeHelper.GetParent(element) as FrameworkElement;
            while (current != null)
            {
                // The cast goes through object because T has no constraint.
                if (current is T)
                    return (T)(object)current;

                current = VisualTreeHelper.GetParent(current) as FrameworkElement;
            }

            // For reference types this is null.
            return default(T);
        }
        public static List<T> GetChildrenByType<T>(this UIElement element) where T : UIElement
        {
            return element.GetChildrenByType<T>(null);
        }
        public static List<T> GetChildrenByType<T>(this UIElement element, Func<T, bool> condition) where T : UIElement
        {
            var results = new List<T>();
            element.GetChildrenByType<T>(condition, results);
            return results;
        }

        private static void GetChildrenByType<T>(
            this UIElement element, Func<T, bool> condition, List<T> results) where T : UIElement
        {
            var numChildren = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < numChildren; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i) as UIElement;
                if (child != null)
                {
                    // A child that matches is added before its own subtree is searched. So
                    // ancestors come before their descendants in the results.
                    var childT = child as T;
                    if (childT != null)
                        {
                        if (condition == null)
                        {
                            results.Add(childT);
                        }
                        else if (condition(childT))
                        {
                            results.Add(childT);
                        }
                    }
                    // The search goes on below matched children too, so nested matches are also
                    // collected.
                    child.GetChildrenByType<T>(condition, results);
                }
            }
        }

        public static Boolean HasChildrenByType<T>(this UIElement element, Func<T, bool> condition) where T : UIElement
        {
            // This builds the full list and does not stop at the first match.
            return element.GetChildrenByType<T>(condition).Count != 0;
        }

    }

    }
