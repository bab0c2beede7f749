/*
 * Builds a Silverlight Grid from the UIT grid's rows and cells, placing each cell's rendered child
 * at its row and cell index. Columns are added on demand, so rows of 2, 3 and 1 cells give 3
 * columns.
 */
using System;
using System.Windows.Controls;
using UIT.Controls.Containers;

namespace UIT.Silverlight.Renderers
{
	public class GridRenderer : SlRenderer<UIT.Controls.Containers.Grid, System.Windows.Controls.Grid>
	{
		public override void Render (Controls.Containers.Grid control)
		{
			Result = new System.Windows.Controls.Grid();
			Result.DataContext = control;
			int rowIndex = 0;
			foreach(var row in control.Rows) {
				var rowdef = new System.Windows.Controls.RowDefinition();
				Result.RowDefinitions.Add(rowdef);
				// Empty heights keep the Silverlight defaults.
				if(!row.Height.IsEmpty) rowdef.Height = Converters.UnitConverter.Convert(row.Height);
				// Limits take the converted length's number, so 50% gives 50 whatever the unit.
				if(!row.MaxHeight.IsEmpty) rowdef.MaxHeight = Converters.UnitConverter.Convert(row.MaxHeight).Value;
				if(!row.MinHeight.IsEmpty) rowdef.MinHeight = Converters.UnitConverter.Convert(row.MinHeight).Value;
				int cellIndex = 0;
				foreach(var cell in row.Cells) {
					if(Result.ColumnDefinitions.Count <= cellIndex) {
						Result.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
					}
					var el = Manager.Render(cell.Child);
					System.Windows.Controls.Grid.SetColumn((System.Windows.FrameworkElement)el, cellIndex);
					System.Windows.Controls.Grid.SetRow((System.Windows.FrameworkElement)el, rowIndex);
					Result.Children.Add(el);
					cellIndex++;
				}
				rowIndex++;
			}
		}
	}
}
