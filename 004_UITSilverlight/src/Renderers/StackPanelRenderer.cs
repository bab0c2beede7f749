using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using UIT.Controls;
using UIT.Controls.Containers;

namespace UIT.Silverlight.Renderers
{
    public class StackPanelRenderer : SlRenderer<StackPanel, System.Windows.Controls.StackPanel>
    {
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
                    Result.Children.Add(c);
            }
        }

        void Children_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach (IControl control in e.NewItems)
                    {
                        var c = Manager.Render(control);
                        if (c != null)
                            Result.Children.Add(c);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // Removal matches elements by data context, so only elements whose DataContext
                    // is one of the removed controls are taken out.
                    var elems = Result.Children.Cast<FrameworkElement>().Where((fe) => e.OldItems.Contains(fe.DataContext)).ToList();
                    foreach (var element in elems)
                    {
                        Result.Children.Remove(element);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    // Replacements are ignored, so the panel keeps showing the old element.
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // Reset only empties the panel and renders nothing from the source collection
                    // again.
                    Result.Children.Clear();
                    break;
                default:
                    break;
            }
        }
    }
}
