/*
 * Silverlight application that loads its markup, then sets ApplicationType to the sample App type.
 */
using System.Windows;

namespace UIT.Sample.Sl
{
	public partial class App : UIT.Silverlight.Application
	{
		public App()
		{
			InitializeComponent();

			ApplicationType = typeof(UIT.Sample.App);
		}
	}
}
