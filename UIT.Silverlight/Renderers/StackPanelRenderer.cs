using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using UIT.Controls;
using UIT.Controls.Containers;

namespace UIT.Silverlight.Renderers
{
    public class StackPanelRenderer : SlRenderer<StackPanel, System.Windows.Controls.StackPanel>
    {
        /// <summary>
        /// The element rendered for each child control, whatever that element's DataContext.
        /// </summary>
        private readonly Dictionary<IControl, UIElement> elements = new Dictionary<IControl, UIElement>();

        public override void Render(StackPanel control)
        {
            Result = new System.Windows.Controls.StackPanel();
            Result.DataContext = control;
            // The orientation is copied once, by name, so later changes on the source panel do not
            // reach this element.
            Result.Orientation = (System.Windows.Controls.Orientation)Enum.Parse(typeof(System.Windows.Controls.Orientation), control.Orientation.ToString());
            // The handler is attached before the existing children are rendered, so later changes
            // reach this same panel.
            control.Children.CollectionChanged += Children_CollectionChanged;
            foreach (var child in control.Children)
            {
                var c = Manager.Render(child);
                if (c != null)
                    Result.Children.Add(elements[child] = c);
            }
        }

        void Children_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // New elements go where their controls stand among the children that have one.
                    int index = ((IEnumerable<IControl>)sender).Take(e.NewStartingIndex).Count(elements.ContainsKey);
                    foreach (IControl control in e.NewItems)
                    {
                        var c = Manager.Render(control);
                        if (c != null)
                            Result.Children.Insert(index++, elements[control] = c);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // Removal takes out the element rendered for each removed control.
                    foreach (IControl control in e.OldItems)
                    {
                        UIElement element;
                        if (elements.Remove(control, out element))
                            Result.Children.Remove(element);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    // A replacement is a removal followed by an addition at the same place.
                    Children_CollectionChanged(sender, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, e.OldItems, e.OldStartingIndex));
                    Children_CollectionChanged(sender, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, e.NewItems, e.NewStartingIndex));
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // Reset only empties the panel and renders nothing from the source collection
                    // again.
                    Result.Children.Clear();
                    elements.Clear();
                    break;
                default:
                    break;
            }
        }
    }
}
