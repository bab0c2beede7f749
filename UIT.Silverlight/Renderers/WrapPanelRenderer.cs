using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using UIT.Controls;
using UIT.Controls.Containers;
using UIT.Style;

namespace UIT.Silverlight.Renderers
{
    public class WrapPanelRenderer : SlRenderer<WrapPanel, System.Windows.Controls.WrapPanel>
    {
        /// <summary>
        /// The element rendered for each child control.
        /// </summary>
        private readonly Dictionary<IControl, UIElement> elements = new Dictionary<IControl, UIElement>();

        public override void Render(WrapPanel control)
        {
            Result = new System.Windows.Controls.WrapPanel();
            // The orientation binding below resolves "Orientation" against this data context, so
            // it must be set first.
            Result.DataContext = control;
            Result.SetBinding(System.Windows.Controls.WrapPanel.OrientationProperty, new Binding("Orientation"));
            // The handler is attached before the existing children are rendered, so every later
            // addition reaches the same element.
            control.Children.CollectionChanged += Children_CollectionChanged;
            foreach (var child in control.Children)
            {
                var c = Manager.Render(child);
                if (c != null)
                    Result.Children.Add(elements[child] = c);
            }
        }

        /// <summary>
        /// Additions, removals, replacements and clearing are kept in step with the source
        /// collection; a move throws NotSupportedException.
        /// </summary>
        private void Children_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Each new item is rendered and put where it stands among the children that have
                    // an element.
                    int index = ((IEnumerable<IControl>)sender).Take(e.NewStartingIndex).Count(elements.ContainsKey);
                    foreach (IControl control in e.NewItems)
                    {
                        var c = Manager.Render(control);
                        if (c != null)
                            Result.Children.Insert(index++, elements[control] = c);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // The element rendered for each removed control is taken out.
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
                    Result.Children.Clear();
                    elements.Clear();
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
