namespace UIT.Sample
{
	/// <summary>
	/// Starts the Silverlight host app on the stand-in host, which reads its commands from the
	/// console.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			System.Windows.Host.Run(new Sl.App(), System.Console.In, System.Console.Out);
		}
	}
}
