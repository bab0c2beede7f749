namespace UIT.Sample.Sl
{
	/// <summary>
	/// The part of App that a Silverlight build generates from App.xaml.
	/// </summary>
	public partial class App
	{
		private void InitializeComponent()
		{
			System.Windows.Application.LoadComponent(this, new System.Uri("/UIT.Sample;component/Sl/App.xaml", System.UriKind.Relative));
		}
	}
}
