using System;
using System.Windows.Controls;
using UIT.Controls.Data;

namespace UIT.Silverlight.Renderers
{
	/// <summary>
	/// Renders items controls, and selectable ones as list boxes.
	/// </summary>
	public class ItemsControlRenderer : SlRenderer<UIT.Controls.Data.ItemsControl, System.Windows.Controls.ItemsControl>, Silverlight.IControlRenderer<SelectableItemsControl>
	{
		public override void Render (Controls.Data.ItemsControl control)
		{
			
			UIT.Controls.Containers.IControlContainer container = null;
			
			if(control.ItemsPanel != null && control.ItemsPanel.Template != null)
				container = control.ItemsPanel.Template.CreateInstance () as UIT.Controls.Containers.IControlContainer;
			
			// A result already set by the selectable path is kept so the list box is not replaced.
			if(Result == null) Result = new System.Windows.Controls.ItemsControl ();
			Result.TabIndex = control.TabIndex ?? default(int);
			
			// Custom items panels are not supported and throw once the template yields a
			// container.
			if(container != null) {
				Result.ItemsPanel = new System.Windows.Controls.ItemsPanelTemplate();
				
				throw new NotSupportedException ();
			}
			// When DataSource changes, new items are rendered and appended; existing items are not
			// removed.
			control.PropertyChanged += delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
				if(e.PropertyName == "DataSource") {
					if(container != null)
						container.Children.Clear();
					foreach(var item in (sender as UIT.Controls.Data.IDataConsumer).DataSource) {
						var subControl = control.ItemTemplate.CreateInstance (item);
						Result.Items.Add (Manager.Render(subControl));
					}
				}
			};
			if(control.DataSource != null) {
				foreach(var dataItem in control.DataSource) {
					var subControl = control.ItemTemplate.CreateInstance (dataItem);
					Result.Items.Add (Manager.Render(subControl));
				}
			}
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
			Result.SetBinding (System.Windows.Controls.Primitives.Selector.SelectedItemProperty,
			                   new System.Windows.Data.Binding ("SelectedView"));

			Render ((UIT.Controls.Data.ItemsControl)control);
		}
	}
}
