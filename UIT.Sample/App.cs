/*
 * Application subclass whose only member is a parameterless constructor that calls the base
 * constructor.
 */
using UIT.Controls.Containers;

namespace UIT.Sample
{
	public class App : Application
	{
		public App() : base() { }
	}
}
