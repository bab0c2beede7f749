/*
 * Builds a Silverlight TextBlock whose text, foreground, wrapping and font size are bound by path
 * to the UIT text block and its text style.
 */
using System;

namespace UIT.Silverlight.Renderers
{
	public class TextBlockRenderer : SlRenderer<Controls.TextBlock, System.Windows.Controls.TextBlock>
	{
		public override void Render (Controls.TextBlock control)
		{
			Result = new System.Windows.Controls.TextBlock();
			Result.DataContext = control;
			Result.SetBinding(System.Windows.Controls.TextBlock.TextProperty,
			                    new System.Windows.Data.Binding("Text"));
			
			Result.SetBinding(System.Windows.Controls.TextBlock.ForegroundProperty,
							  	new System.Windows.Data.Binding("Style.Text.Color")
								{ Converter = new Converters.ColorConverter () });
			
			// The style's wrap flag becomes Wrap or NoWrap.
			Result.SetBinding(System.Windows.Controls.TextBlock.TextWrappingProperty,
							  	new System.Windows.Data.Binding("Style.Text.Wrap")
								{ Converter = new Converters.WrappingConverter () });
			
			// The size unit's Value is used as is, whatever its unit type.
			Result.SetBinding(System.Windows.Controls.TextBlock.FontSizeProperty,
							  	new System.Windows.Data.Binding("Style.Text.Size.Value"));
		}
	}
}
