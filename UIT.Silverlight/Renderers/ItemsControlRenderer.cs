using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using UIT.Controls;
using UIT.Controls.Data;

namespace UIT.Silverlight.Renderers
{
	/// <summary>
	/// Renders items controls, and selectable ones as list boxes.
	/// </summary>
	public class ItemsControlRenderer : SlRenderer<UIT.Controls.Data.ItemsControl, System.Windows.Controls.ItemsControl>, UIT.IControlRenderer<SelectableItemsControl>
	{
		public override void Render (Controls.Data.ItemsControl control)
		{
			
			UIT.Controls.Containers.IControlContainer container = null;
			
			if(control.ItemsPanel != null && control.ItemsPanel.Template != null)
				container = control.ItemsPanel.Template.CreateInstance () as UIT.Controls.Containers.IControlContainer;
			
			// A result already set by the selectable path is kept so the list box is not replaced.
			if(Result == null) Result = new System.Windows.Controls.ItemsControl ();
			Result.DataContext = control;
			Result.TabIndex = control.TabIndex ?? default(int);
			
			// Custom items panels are not supported and throw once the template yields a
			// container.
			if(container != null) {
				Result.ItemsPanel = new System.Windows.Controls.ItemsPanelTemplate();
				
				throw new NotSupportedException ();
			}
			// When DataSource changes, the shown items are replaced by the new ones, or by none when it
			// is null.
			control.PropertyChanged += delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
				if(e.PropertyName == "DataSource") {
					if(container != null)
						((System.Collections.IList)container.Children).Clear();
					Result.Items.Clear ();
					elements.Clear ();
					if(control is SelectableItemsControl)
						((System.Collections.IList)((SelectableItemsControl)control).Wrappers).Clear ();
					foreach(var item in (System.Collections.IEnumerable)(sender as UIT.Controls.Data.IDataConsumer).DataSource ?? new object[0]) {
						AddItem (control, item);
					}
				}
			};
			if(control.DataSource != null) {
				foreach(var dataItem in control.DataSource) {
					AddItem (control, dataItem);
				}
			}
		}

		/// <summary>
		/// The element rendered for each view of a selectable control.
		/// </summary>
		private readonly Dictionary<IControl, System.Windows.UIElement> elements = new Dictionary<IControl, System.Windows.UIElement>();

		/// <summary>
		/// Renders one item with the item template; a selectable control gets a wrapper pairing the
		/// item with the view rendered for it.
		/// </summary>
		private void AddItem (UIT.Controls.Data.ItemsControl control, object item)
		{
			var subControl = control.ItemTemplate.CreateInstance (item);
			var element = Manager.Render(subControl);
			Result.Items.Add (element);
			var selectable = control as SelectableItemsControl;
			if(selectable == null) return;
			elements[subControl] = element;
			selectable.Wrappers.Add (new SelectableItemsControl.ItemWrapper (selectable) { Item = item, View = subControl });
		}

		/// <summary>
		/// Routes selectable controls to the list box path and everything else to the base
		/// dispatch.
		/// </summary>
		public override void Render (UIT.Controls.IControl control)
		{
			var selectableControl = control as SelectableItemsControl;
			if(selectableControl != null) Render (selectableControl);
			else base.Render (control);
		}

		/// <summary>
		/// Creates the list box before the shared render so its selected item binding is in place.
		/// </summary>
		public void Render (SelectableItemsControl control)
		{
			Result = new System.Windows.Controls.ListBox();
			Result.DataContext = control;
			// The list box selects elements and the control views: the converter maps one to the
			// other, both ways.
			Result.SetBinding (System.Windows.Controls.Primitives.Selector.SelectedItemProperty,
			                   new System.Windows.Data.Binding ("SelectedView")
			                   { Mode = System.Windows.Data.BindingMode.TwoWay, Converter = new ViewConverter (elements) });

			Render ((UIT.Controls.Data.ItemsControl)control);
		}

		/// <summary>
		/// Maps the views of a selectable control to the elements rendered for them, and back.
		/// </summary>
		private class ViewConverter : System.Windows.Data.IValueConverter
		{
			private readonly Dictionary<IControl, System.Windows.UIElement> elements;

			public ViewConverter (Dictionary<IControl, System.Windows.UIElement> elements)
			{
				this.elements = elements;
			}

			public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				System.Windows.UIElement element = null;
				if(value != null) elements.TryGetValue ((IControl)value, out element);
				return element;
			}

			public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				return elements.Where (pair => pair.Value == value).Select (pair => pair.Key).FirstOrDefault ();
			}
		}
	}
}
