/*
 * Starts the UIT application when the Silverlight application starts, and stops it on exit.
 * Startup installs the context factory and creates and starts the chosen or discovered
 * UIT.Application. It then initializes the renderer manager and renders the page at StartupUri as
 * the root visual.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using UIT.Sl.Utils;

namespace UIT.Silverlight
{
    public class Application : System.Windows.Application
    {
        /// <summary>
        /// Stays null when no application type is set or found, which is why exit checks it before
        /// stopping.
        /// </summary>
        internal UIT.Application application;
        public Application()
        {
            Startup += Application_Startup;
            Exit += Application_Exit;
        }

        void Application_Exit(object sender, EventArgs e)
        {
            if (application != null)
                application.OnStop();
        }

        void Application_Startup(object sender, StartupEventArgs e)
        {
            UIT.Context.GetContext = () => new Context();
            if (ApplicationType == null)
            {
                // Without a set ApplicationType, the first exported type in the running
                // application's assembly whose direct base is UIT.Application is used.
                ApplicationType = GetType().Assembly.GetExportedTypes().FirstOrDefault(t => t.BaseType == typeof(UIT.Application));
            }
            if (ApplicationType != null)
            {
                application = (UIT.Application)Activator.CreateInstance(ApplicationType);
                application.OnStart();
            }
            // Must run before Render, which relies on the type and reference hooks it installs.
            UIT.Silverlight.Renderers.SlRendererManager.EnsureInitialized();
            RootVisual = Silverlight.Renderers.SlRendererManager.Render(StartupUri);
        }

        public Uri StartupUri { get; set; }
        public Type ApplicationType { get; set; }


    }
}
