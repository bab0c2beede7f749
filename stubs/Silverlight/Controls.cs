// Stand-in for the Silverlight runtime (System.Windows.Controls and .Primitives): only the
// members this project calls. It draws nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register("Background", typeof(Brush));
        public Brush Background { get { return (Brush)GetValue(BackgroundProperty); } set { SetValue(BackgroundProperty, value); } }
        /// <summary>
        /// A plain property that defaults to 0 in this stub; in Silverlight TabIndex is a
        /// dependency property whose default is Int32.MaxValue.
        /// </summary>
        public int TabIndex { get; set; }
    }

    public class ContentControl : Control
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object));
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;
        public System.Windows.Input.ICommand Command { get; set; }
        public object CommandParameter { get; set; }

        /// <summary>What a click on the button does: Click, then the command where it can execute; the host calls it.</summary>
        internal void OnClick()
        {
            if (Click != null) Click(this, new RoutedEventArgs());
            // CanExecute is checked only at click time here; in Silverlight the button also
            // listens to CanExecuteChanged and disables itself while the command cannot execute.
            if (Command != null && Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
        }
    }

    public class TextChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class TextBox : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), "");
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }

        /// <summary>Raised when the text changes.</summary>
        public event TextChangedEventHandler TextChanged;

        internal override void OnValueChanged(DependencyProperty dp)
        {
            base.OnValueChanged(dp);
            if (dp == TextProperty && TextChanged != null) TextChanged(this, new TextChangedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), "");
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush));
        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register("TextWrapping", typeof(TextWrapping), TextWrapping.NoWrap);
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Register("FontSize", typeof(double), 11.0);
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        public Brush Foreground { get { return (Brush)GetValue(ForegroundProperty); } set { SetValue(ForegroundProperty, value); } }
        public TextWrapping TextWrapping { get { return (TextWrapping)GetValue(TextWrappingProperty); } set { SetValue(TextWrappingProperty, value); } }
        public double FontSize { get { return (double)GetValue(FontSizeProperty); } set { SetValue(FontSizeProperty, value); } }
    }

    public class Border : FrameworkElement
    {
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register("Background", typeof(Brush));
        public Brush Background { get { return (Brush)GetValue(BackgroundProperty); } set { SetValue(BackgroundProperty, value); } }
        public UIElement Child { get; set; }
    }

    public enum Orientation { Vertical, Horizontal }

    public class Panel : FrameworkElement
    {
        private readonly Collection<UIElement> children = new Collection<UIElement>();
        /// <summary>
        /// A plain collection that records no parent, so the same element can sit under several
        /// panels here; Silverlight throws when an element that already has a parent is added.
        /// </summary>
        public Collection<UIElement> Children { get { return children; } }
    }

    public class StackPanel : Panel
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), Orientation.Vertical);
        public Orientation Orientation { get { return (Orientation)GetValue(OrientationProperty); } set { SetValue(OrientationProperty, value); } }
    }

    public class WrapPanel : Panel
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), Orientation.Horizontal);
        public Orientation Orientation { get { return (Orientation)GetValue(OrientationProperty); } set { SetValue(OrientationProperty, value); } }
    }

    public class RowDefinition
    {
        public RowDefinition()
        {
            Height = new GridLength(1, GridUnitType.Star);
            MaxHeight = double.PositiveInfinity;
        }

        public GridLength Height { get; set; }
        public double MaxHeight { get; set; }
        public double MinHeight { get; set; }
    }

    public class ColumnDefinition
    {
        public ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star); }
        public GridLength Width { get; set; }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = DependencyProperty.Register("Row", typeof(int));
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.Register("Column", typeof(int));
        private readonly List<RowDefinition> rowDefinitions = new List<RowDefinition>();
        private readonly List<ColumnDefinition> columnDefinitions = new List<ColumnDefinition>();

        public IList<RowDefinition> RowDefinitions { get { return rowDefinitions; } }
        public IList<ColumnDefinition> ColumnDefinitions { get { return columnDefinitions; } }

        public static void SetRow(FrameworkElement element, int value) { element.SetValue(RowProperty, value); }
        public static int GetRow(FrameworkElement element) { return (int)element.GetValue(RowProperty); }
        public static void SetColumn(FrameworkElement element, int value) { element.SetValue(ColumnProperty, value); }
        public static int GetColumn(FrameworkElement element) { return (int)element.GetValue(ColumnProperty); }
    }

    public class ItemsPanelTemplate
    {
    }

    public class ItemsControl : Control
    {
        private readonly ObservableCollection<object> items = new ObservableCollection<object>();
        public ObservableCollection<object> Items { get { return items; } }
        public ItemsPanelTemplate ItemsPanel { get; set; }
    }

    public class ListBox : Primitives.Selector
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public class Selector : ItemsControl
    {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object));
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
    }
}
