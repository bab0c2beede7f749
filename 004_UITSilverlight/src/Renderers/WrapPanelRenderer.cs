using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Data;
using UIT.Controls;
using UIT.Controls.Containers;
using UIT.Style;

namespace UIT.Silverlight.Renderers
{
    public class WrapPanelRenderer : SlRenderer<WrapPanel, System.Windows.Controls.WrapPanel>
    {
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
                    Result.Children.Add(c);
            }
        }

        /// <summary>
        /// Only additions are kept in step with the source collection; every other change throws
        /// NotSupportedException.
        /// </summary>
        private void Children_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Each new item is rendered and appended at the end of the panel, whatever its
                    // index in the source collection.
                    foreach (IControl control in e.NewItems)
                    {
                        var c = Manager.Render(control);
                        if (c != null)
                            Result.Children.Add(c);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    throw new NotSupportedException();
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    throw new NotSupportedException();
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    throw new NotSupportedException();
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
