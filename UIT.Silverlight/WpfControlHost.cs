/*
 * Hosts a ready-made Silverlight element in the UIT control tree as a non-container control. The
 * child's DataContext follows the host's: setting either gives the current child the host's data
 * context.
 */
using System;
using System.Windows;
using UIT.Controls;

namespace UIT.Silverlight
{
	[System.Windows.Markup.ContentProperty(@"Child")]
	public class WpfControlHost : Control
	{
		private FrameworkElement child;
		public FrameworkElement Child {
			get { return child; }
			set {
				// A replaced child has its data context cleared.
				if(child != null) child.DataContext = null;
				child = value;
				if(child != null) child.DataContext = DataContext;
			}
		}
		
		public override object DataContext {
			get { return base.DataContext; }
			set { 
				base.DataContext = value;
				if(child != null) child.DataContext = value;
			}
		}

		public override bool IsContainer {
			get { return false; }
		}

		/// <summary>
		/// Reports the Specific control type.
		/// </summary>
		public override UIT.Controls.ControlType Type {
			get { return ControlType.Specific; }
		}
	}
}
