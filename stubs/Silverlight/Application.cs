// Stand-in for the Silverlight runtime (System.Windows.Application): only the members this project calls.
using System;
using System.Windows.Resources;

namespace System.Windows
{
    /// <summary>
    /// Imitates Silverlight's Application: the constructor makes the newest instance Current, the
    /// host raises Startup and Exit, and resources are read from embedded assembly streams.
    /// </summary>
    public class StartupEventArgs : EventArgs { }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;
        public event EventHandler Exit;

        /// <summary>Raised by the host when it starts the application.</summary>
        internal void OnStartup() { if (Startup != null) Startup(this, new StartupEventArgs()); }

        internal void OnExit() { if (Exit != null) Exit(this, EventArgs.Empty); }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            StreamResourceInfo info = GetResourceStream(resourceLocator);
            if (info == null) throw new ArgumentException("No resource at " + resourceLocator, "resourceLocator");
            Markup.XamlLoader.Load(new System.IO.StreamReader(info.Stream).ReadToEnd(), component);
        }

        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            return Resources.ResourceLocator.Find(uriResource);
        }
    }
}
