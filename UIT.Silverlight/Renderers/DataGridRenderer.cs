/*
 * Lays out a UIT data grid as a Silverlight Grid: one column per DataGrid column and one row per
 * data item. Each cell is rendered from the column's template for that item. Without a DataSource,
 * Result is left unset.
 */
using UIT.Controls.Containers;
using UIT.Controls.Data;
using Windows = System.Windows;

namespace UIT.Silverlight.Renderers
{
	public class DataGridRenderer : SlRenderer<UIT.Controls.Data.DataGrid, System.Windows.Controls.Grid>
	{
		public override void Render (UIT.Controls.Data.DataGrid control)
		{
			if(control.DataSource != null) {
				Result = new System.Windows.Controls.Grid();
				Result.DataContext = control;
				
				foreach(var col in control.DataGridColumns) {
					// Default column widths are one star, so columns share the width equally.
					Result.ColumnDefinitions.Add (new System.Windows.Controls.ColumnDefinition () { });
				}
				// The alternating template is used on the second, fourth and following even rows when
				// present, as DataGrid.DataBind does; other rows use the item template.
				bool alternate = false;
				foreach(var item in control.DataSource) {
					Result.RowDefinitions.Add (new System.Windows.Controls.RowDefinition () { });
					int i = 0;
					foreach(var col in control.DataGridColumns) {
						Windows.UIElement visualItem = null;
						// A column with no alternating template uses its item template on every
						// row.
						if(!alternate || col.AlternatingItemTemplate == null) visualItem = Manager.Render(col.ItemTemplate.CreateInstance (item));
						else visualItem = Manager.Render(col.AlternatingItemTemplate.CreateInstance (item));
						
						System.Windows.Controls.Grid.SetColumn ((Windows.FrameworkElement)visualItem, i);
						// The row just added is the last, so the third item lands in row 2.
						System.Windows.Controls.Grid.SetRow ((Windows.FrameworkElement)visualItem, Result.RowDefinitions.Count - 1);
						Result.Children.Add (visualItem);
						i++;
					}
					alternate = !alternate;
				}
			}
		}
	}
}
