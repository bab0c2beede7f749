/*
 * Connects the UIT renderer manager to Silverlight. A one-time static setup hooks type lookup and
 * reference gathering and sets one-time rendering. Each page render then builds a fresh instance,
 * whose manager registers a platform renderer per UIT control type and renders the page. Type
 * names resolve against the references recorded when the manager asks for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using UIT.Controls;
using UIT.Controls.Containers;
using UIT.Controls.Data;
using UIT.Controls.Input;
using UIT.Controls.Template;

namespace UIT.Silverlight.Renderers
{
    public class SlRendererManager
    {
        private static Assembly[] references;
        private RendererManager manager;
        /// <summary>
        /// Guards the static hooks so repeated calls don't subscribe twice.
        /// </summary>
        private static bool initialized=false;
        internal static void EnsureInitialized()
        {
            if(initialized) return;
            initialized = true;
            RendererManager.TypeNeeded += RendererManager_TypeNeeded;
            RendererManager.ReferencesNeeded += RendererManager_ReferencesNeeded;
            RendererManager.Mode = RenderingMode.RenderOnce;
        }

        static void RendererManager_ReferencesNeeded(List<Assembly> references)
        {
            // The application's assembly is added ahead of the loaded assemblies, so it is
            // searched before them; it may also appear again among them.
            references.Add(Application.Current.GetType().Assembly);
            references.AddRange(AppDomain.CurrentDomain.GetAssemblies());
            // Kept as a snapshot that type lookup searches in order.
            SlRendererManager.references = references.ToArray();
        }

        static Type RendererManager_TypeNeeded(string typeName)
        {
            // Returns the first assembly's match: a name found in both the application assembly
            // and a loaded library resolves to the application's type. Returns null if nothing
            // matches.
            foreach (var assembly in references)
            {
                var t = assembly.GetType(typeName);
                if (t != null)
                    return t;
            }
            return null;
        }

        public SlRendererManager(Application application)
        {
            this.application = application;
        }

        internal RendererManager Manager
        {
            get
            {
                if (manager == null)
                {
                    // Built once per instance on first access, with all renderers registered
                    // before it is returned.
                    manager = new RendererManager(Initialize);

                    manager.RegisterControlRenderer<ButtonRenderer, Button>();
                    manager.RegisterControlRenderer<PageRenderer, Page>();
                    manager.RegisterControlRenderer<TextBoxRenderer, TextBox>();
                    manager.RegisterControlRenderer<TextBlockRenderer, TextBlock>();
                    manager.RegisterControlRenderer<DataGridRenderer, DataGrid>();
                    manager.RegisterControlRenderer<GridRenderer, Grid>();
                    manager.RegisterControlRenderer<StackPanelRenderer, StackPanel>();
                    manager.RegisterControlRenderer<WrapPanelRenderer, WrapPanel>();
                    manager.RegisterControlRenderer<ItemsControlRenderer, ItemsControl>();
                    // Both item-control types share one renderer.
                    manager.RegisterControlRenderer<ItemsControlRenderer, SelectableItemsControl>();
                    manager.RegisterControlRenderer<DataTemplateInstanceRenderer, DataTemplateInstance>();
                    manager.RegisterControlRenderer<BorderRenderer, Border>();
                    manager.RegisterControlRenderer<WpfControlHostRenderer, WpfControlHost>();
                    manager.RegisterControlRenderer<ScrollViewerRenderer, ScrollViewer>();
                       
                }
                return manager;
            }
        }

        void Initialize(IRenderer renderer)
        {
            // Each renderer gets this manager with a null second argument; a null renderer is
            // skipped.
            renderer?.Initialize(Manager, null);
        }

        public static System.Windows.UIElement Render(Uri uri)
        {
            return Render(RendererManager.CreateInstance<Page>(uri));
        }

        public static System.Windows.UIElement Render(Page p)
        {
            // A new instance per call, so each page gets its own renderer manager and
            // registrations.
            var m =new SlRendererManager((Application)Application.Current);
            return m.Manager.Render(p, typeof(Page));
        }

        public Application application { get; set; }
    }
}
